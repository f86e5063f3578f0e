/*
 * Carries a single section ID, given to the constructor and publicly writable afterwards.
 */
namespace ShowManager.Client.Messages
{
    public class BISRunOffResultPlaceChanged
    {
        public BISRunOffResultPlaceChanged(int sectionID)
        {
            SectionID = sectionID;
        }
        public int SectionID { get; set; }
    }
}
