
/*
 * Carries breed, gender flag, class, group and breed section for a result change. The breed
 * section ID is the last constructor argument, although its property is declared second.
 */
namespace ShowManager.Client.Messages
{
    public class ResultPlaceChanged
    {
        public ResultPlaceChanged(int breedID, bool gender, int classID, int groupID, int breedSectionID)
        {
            BreedID = breedID;
            Gender = gender;
            ClassID = classID;
            GroupID = groupID;
            BreedSectionID = breedSectionID;
        }
        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public bool Gender { get; set; }
        public int ClassID { get; set; }
        public int GroupID { get; set; }
    }
}
