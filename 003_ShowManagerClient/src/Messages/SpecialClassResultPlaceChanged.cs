/*
 * Carries one class ID, given to the constructor and publicly writable.
 */
namespace ShowManager.Client.Messages
{
    public class SpecialClassResultPlaceChanged
    {
        public SpecialClassResultPlaceChanged(int classID)
        {
            ClassID = classID;
        }

        public int ClassID { get; set; }
    }
}
