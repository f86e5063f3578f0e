/*
 * Breed data with its ordering, group and exclusion flags, plus a list of per-section, per-gender
 * results for that breed.
 */
using System.Collections.Generic;

namespace ShowManager.Blazor.Contracts
{
    public class Breed
    {
        private List<BreedGenderSectionResult> _breedGenderSections;
        public int BreedID { get; set; }
        public string BreedName { get; set; }
        public int BreedOrder { get; set; }
        public int GroupID { get; set; }
        public string BreedImage { get; set; }
        public bool ExcludeFromChallenge { get; set; }
        public bool ExcludeFromCacib { get; set; }
        public string JudgeMethod { get; set; }
        /// <summary>
        /// Created lazily, so the getter never returns null. Assigning null just makes the next
        /// read create a fresh empty list.
        /// </summary>
        public List<BreedGenderSectionResult> BreedGenderSections { 
            get
            {
                if (_breedGenderSections == null )
                {
                    _breedGenderSections = new List<BreedGenderSectionResult>();
                }
                return _breedGenderSections;
            }
            set { _breedGenderSections = value; } 
        }



    }
}
