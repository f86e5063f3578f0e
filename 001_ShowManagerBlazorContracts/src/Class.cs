/*
 * Class definition for a show: gender, naming variants, sequence order, class type and breed
 * section, scoring limits, and which awards and specials the class feeds into.
 */
namespace ShowManager.Blazor.Contracts
{
    public class Class
    {
        public string Gender { get; set; }
        public bool? MergeGenders { get; set; }
        public int ClassID { get; set; }
        public int? CatalogueEventTypeID { get; set; }
        public string ClassNumber { get; set; }
        public string ClassName { get; set; }
        public bool IncludeInBestOfBreed { get; set; }
        public bool IncludeInChallenge { get; set; }
        /// <summary>
        /// Null means no explicit setting was made.
        /// </summary>
        private bool? _includeInBestGender;
        /// <summary>
        /// Returns the stored value when one was set, otherwise IncludeInChallenge, so a read never
        /// gives null. Assigning null brings back the fallback. For example, if unset with
        /// IncludeInChallenge true it gives true; if set to false it gives false whatever
        /// IncludeInChallenge is.
        /// </summary>
        public bool? IncludeInBestGender
        {
            get
            {
                if (_includeInBestGender.HasValue)
                {
                    return _includeInBestGender;
                }
                return IncludeInChallenge;
            }
            set
            {
                _includeInBestGender = value;
            }
        }
        public bool IsNeuterClass { get; set; }
        public int SequenceOrder { get; set; }
        public string ClassBasicName { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string NameForFemale { get; set; }
        public int ClassTypeID { get; set; }
        public int BreedSectionID { get; set; }

        public string GroupSpecialsName { get; set; }
        public int SpecialClassCount { get; set; }
        public bool ExcludeFromSpecials { get; set; }
        public int? QualifyingScore { get; set; }
        public int? AvailablePoints { get; set; }
        public bool ExcludeFromCacib { get; set; }
        public string ClassCode { get; set; }



    }
}
