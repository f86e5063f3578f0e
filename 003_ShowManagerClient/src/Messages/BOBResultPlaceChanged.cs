
/*
 * Carries breed, class, group and section IDs; all four come from the constructor, and every one
 * but the section ID can be reassigned later.
 */
namespace ShowManager.Client.Messages
{
    public class BOBResultPlaceChanged
    {
        public BOBResultPlaceChanged(int breedID, int classID, int groupID, int sectionID)
        {
            BreedID = breedID;
            ClassID = classID;
            GroupID = groupID;
            SectionID = sectionID;
        }
        public int BreedID { get; set; }
        public int ClassID { get; set; }
        public int GroupID { get; set; }
        public int SectionID { get; private set; }
    }
}
