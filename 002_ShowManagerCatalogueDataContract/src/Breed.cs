using System.Collections.Generic;

namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// A breed of the event with its group and its gender sections.
    /// </summary>
    public class Breed
    {
        public int BreedID { get; set; }
        public string BreedName { get; set; }
        public int BreedOrder { get; set; }
        public int GroupID { get; set; }
        public int BreedGroupID { get; set; }
        public BreedGroup BreedGroup { get; set; }
        public List<BreedGenderSection> BreedGenderSections { get; set; } = new List<BreedGenderSection>();
    }
}
