/*
 * Data holders for a new dog record: names and titles, breed and group, birth, import and country
 * details, owners, a failure flag with its reason, and sire and dam names and registrations back
 * to great-grandparents. NewDogModel keeps its owners as a list of AusnOwner entries, while
 * Rootobject wraps an id, a pedigree file string and a Lines object of string values. Only the
 * call name and the birth date compute anything.
 */
using System;
using System.Collections.Generic;

namespace ShowManager.Server.Data.Contracts.EVLAVIK
{
    public class NewDogModel
    {
        /// <summary>
        /// Backing field for DogCallName; a null or empty value means the short name is used
        /// instead.
        /// </summary>
        string _dogCallName;
        public int? AnimalID { get; set; }
        public List<AusnOwner> OwnerList { get; set; }
        /// <summary>
        /// Reads fall back to DogNameShort when the stored value is null or empty, so writing ""
        /// while DogNameShort is "Rex" reads back "Rex"; writes are stored unchanged.
        /// </summary>
        public string DogCallName { get { if (string.IsNullOrEmpty(_dogCallName)) return DogNameShort; return _dogCallName; } set { _dogCallName = value; } }
        public string DogName { get; set; }
        public string DogTitlePrefix { get; set; }
        public string DogTitleSuffix { get; set; }
        public string DogPrefix { get; set; }
        public string DogNameShort { get; set; }
        public string DogPrefixSuffix { get; set; }
        public string DogRegistrationNumber { get; set; }
        public int? BreedID { get; set; }
        public int? GroupID { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }
        /// <summary>
        /// Parsed again on each read with Convert.ToDateTime, so a null DateOfBirth yields
        /// DateTime.MinValue and text that cannot be parsed throws FormatException.
        /// </summary>
        public DateTime DateOfBirthDate { get { return Convert.ToDateTime(DateOfBirth); } }
        public string Colour { get; set; }
        /// <summary>
        /// Each Sire or Dam step in a name moves up one generation, so SireDamName is the sire's
        /// mother.
        /// </summary>
        public string SireRegistration { get; set; }
        public string SireName { get; set; }
        public string SireSireRegistration { get; set; }
        public string SireSireName { get; set; }
        public string SireDamRegistration { get; set; }
        public string SireDamName { get; set; }
        public string SireSireSireName { get; set; }
        public string SireSireDamName { get; set; }
        public string SireDamSireName { get; set; }
        public string SireDamDamName { get; set; }
        public string DamRegistration { get; set; }
        public string DamName { get; set; }
        public string DamSireRegistration { get; set; }
        public string DamSireName { get; set; }
        public string DamDamRegistration { get; set; }
        public string DamDamName { get; set; }
        public string DamSireSireName { get; set; }
        public string DamSireDamName { get; set; }
        public string DamDamSireName { get; set; }
        public string DamDamDamName { get; set; }
        public bool IsImport { get; set; }
        public int? CountryID { get; set; }
        public int? CountryStateID { get; set; }
        public string CountryName { get; set; }
        public bool IsNeuter { get; set; }
        public string AddedBy { get; set; }
        public string OwnerName { get; set; }
        public string OwnerRegistrationNumber { get; set; }
        public string BredBy { get; set; }
        public string MicrochipNumber { get; set; }

        public string AnimalCntyWhelpd { get; set; }
        public string AnimalCntyImport { get; set; }

        /// <summary>
        /// These two only carry a flag and its text; nothing here keeps them consistent with each
        /// other.
        /// </summary>
        public bool HasError { get; set; }
        public string ErrorReason { get; set; }

        /// <summary>
        /// Great-grandparent registrations, matching the great-grandparent name fields above.
        /// </summary>
        public string SireSireSireRegistration { get; set; }
        public string SireSireDamRegistration { get; set; }
        public string SireDamSireRegistration { get; set; }
        public string SireDamDamRegistration { get; set; }

        public string DamSireSireRegistration { get; set; }
        public string DamSireDamRegistration { get; set; }
        public string DamDamSireRegistration { get; set; }
        public string DamDamDamRegistration { get; set; }


    }

    public class AusnOwner
    {
        /// <summary>
        /// Declaring this constructor removes the parameterless one, so an owner can only be
        /// created with all four name parts; MemberCode and MemberName stay null until set.
        /// </summary>
        public AusnOwner(int lineNumber, string title, string initial, string lastName)
        {
            LineNumber = lineNumber; Title = title; Initial = initial; LastName = lastName;
        }
        public int LineNumber { get; set; }
        public string Title { get; set; }
        public string Initial { get; set; }
        public string LastName { get; set; }
        public string MemberCode { get; set; }
        public string MemberName { get; set; }
    }

    public class Rootobject
    {
        public string id { get; set; }
        public string PedigreeFile { get; set; }
        public Lines Lines { get; set; }
    }

    public class Lines
    {
        public string id { get; set; }
        public string[] values { get; set; }
    }

}
