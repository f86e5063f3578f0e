/*
 * Pairs a group ID with a section ID; both are set by the constructor and stay publicly writable.
 */
namespace ShowManager.Client.Messages
{
    public class BIGRunOffResultPlaceChanged
    {
        public BIGRunOffResultPlaceChanged(int groupID, int sectionID)
        {
            GroupID = groupID;
            SectionID = sectionID;
        }

        public int GroupID { get; set; }
        public int SectionID { get; set; }
    }
}
