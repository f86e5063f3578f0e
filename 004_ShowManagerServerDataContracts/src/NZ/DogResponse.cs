/*
 * Describes one dog as returned in a response: the Dog record, its owners, a flattened Pedigree of
 * ancestor names, and its endorsement codes. The Extensions methods read Dog.Gender and each
 * Endorsement's ID from these types. Dates and other values stay as strings here, so any parsing
 * has to happen in the code that reads them.
 */
using System;

namespace ShowManager.Server.Data.Contracts.NZ
{
    public class DogResponse : ResponseBase
    {
        public Dog Dog { get; set; }
        public Owner[] Owners {get; set; }
        public Pedigree Pedigree { get; set; }
        public Endorsement[] Endorsements { get; set; }
        public Boolean FromCache { get; set; }
    }

    public class Dog
    {
        public string DogID { get; set; }
        public object TitlePrefix { get; set; }
        public string DogName { get; set; }
        public string BreedID { get; set; }
        public string BreedName { get; set; }
        public string BreederName { get; set; }
        /// <summary>
        /// GetGenderString maps "D" to "Male" and "B" to "Female", and throws on any other value,
        /// including null.
        /// </summary>
        public string Gender { get; set; }
        public string KennelName { get; set; }
        public string DateOfBirth { get; set; }
        public string Registered { get; set; }
        public string Colour { get; set; }
        public string Sire { get; set; }
        public string Dam { get; set; }
        public string CountryOfOrigin { get; set; }
        public string Import { get; set; }
        public string ChipID { get; set; }
        public string ChipScheme { get; set; }
        public string Notes { get; set; }
        public string ModifiedDate { get; set; }
    }

    /// <summary>
    /// Each property name spells out the path to an ancestor; for example, DamSireDamName is the
    /// dam's sire's dam. The fourteen names cover two parents, four grandparents and eight
    /// great-grandparents.
    /// </summary>
    public class Pedigree
    {
        public string SireName { get; set; }
        public string DamName { get; set; }
        public string DamSireName { get; set; }
        public string DamDamName { get; set; }
        public string DamSireSireName { get; set; }
        public string DamSireDamName { get; set; }
        public string DamDamSireName { get; set; }
        public string DamDamDamName { get; set; }
        public string SireSireName { get; set; }
        public string SireSireSireName { get; set; }
        public string SireSireDamName { get; set; }
        public string SireDamName { get; set; }
        public string SireDamSireName { get; set; }
        public string SireDamDamName { get; set; }
    }

    public class Endorsement
    {
        /// <summary>
        /// IsNeuter compares this ID by exact string match against
        /// Constants.Endorsements.NeuteredList.
        /// </summary>
        public string EndorsementID { get; set; }
        public string Description { get; set; }
    }
}
