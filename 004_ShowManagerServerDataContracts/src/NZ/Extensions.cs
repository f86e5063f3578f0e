/*
 * Formats Dog and Owner contract data for display and tests endorsements for neutering. The owner
 * helpers build on each other: GetCombinedOwnerTitleAndLastName formats each owner with
 * GetOwnerTitleAndLastNameAndRego and joins the results with " & ".
 */
using System;
using System.Linq;

namespace ShowManager.Server.Data.Contracts.NZ
{
    public static class Extensions
    {
        public static string GetGenderString(this Dog dog)
        {
            switch (dog.Gender)
            {
                case "D":
                    return "Male";
                case "B":
                    return "Female";
                default:
                    throw new Exception("Unknown gender " + dog.Gender);
            }
        }

        public static string GetOwnerTitleAndLastName(this Owner owner)
        {
            // Trim removes the leading space when Title is null or empty; for example, a null
            // title with "Smith" gives "Smith".
            return string.Format("{0} {1}", owner.Title, owner.LastName).Trim();
        }

        public static string GetOwnerTitleAndLastNameAndRego(this Owner owner)
        {
            // Trim only affects the ends of the string, so a missing title still gives "Smith
            // (123)", but a missing number gives "Mr Smith ()".
            return string.Format("{0} {1} ({2})", owner.Title, owner.LastName, owner.OwnerMembershipNumber).Trim();
        }

        public static string GetCombinedOwnerTitleAndLastName(this Owner[] owners)
        {
            var combinedName = owners.Select(x => x.GetOwnerTitleAndLastNameAndRego()).ToList();
            return string.Join(" & ", combinedName).Trim();
        }

        public static string GetCombinedOwnerNumbers(this Owner[] owners)
        {
            var combinedOwnerNumbers = owners.Select(x => x.OwnerMembershipNumber).ToList();
            // For example, owners numbered 12 and 34 give "12|34", and an empty array gives an
            // empty string.
            return string.Join("|", combinedOwnerNumbers).Trim();
        }

        /// <summary>
        /// Returns a value indicating whether has neuter.
        /// </summary>
        /// <param name="endorsements">The endorsements.</param>
        /// <returns>
        ///   <c>true</c> if [has neuter] [the specified endorsements]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNeuter(this Endorsement[] endorsements)
        {
            // Intersect yields the IDs found in both sequences, so any single match makes the
            // result true, and an empty endorsement array gives false.
            return Constants.Endorsements.NeuteredList.Intersect(endorsements.Select(x => x.EndorsementID)).Any();
        }
    }
}
