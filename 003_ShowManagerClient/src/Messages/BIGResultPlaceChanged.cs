
/*
 * Pairs a group number with a section ID; only the group number can be reassigned after
 * construction.
 */
namespace ShowManager.Client.Messages
{
    public class BIGResultPlaceChanged
    {
        public BIGResultPlaceChanged(int groupNumber, int sectionID)
        {
            GroupNumber = groupNumber;
            SectionID = sectionID;
        }
        public int GroupNumber { get; set; }
        public int SectionID { get; private set; }
    }
}
