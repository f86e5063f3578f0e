/*
 * Pairs a class ID with a section ID; only the class ID can be reassigned after construction.
 */
namespace ShowManager.Client.Messages
{
    public class BISResultPlaceChanged
    {
        public BISResultPlaceChanged(int classID, int sectionID)
        {
            ClassID = classID;
            SectionID = sectionID;
        }
        public int ClassID { get; set; }
        public int SectionID { get; private set; }
    }
}
