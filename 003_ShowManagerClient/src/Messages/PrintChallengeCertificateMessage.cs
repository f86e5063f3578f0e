/*
 * Carries a breed ID, an event entry ID and an IsBOB flag, all set by the constructor and writable
 * afterwards.
 */
namespace ShowManager.Client.Messages
{
    public class PrintChallengeCertificateMessage
    {
        public PrintChallengeCertificateMessage(int breedID, int eventEntryID, bool isBOB)
        {
            BreedID = breedID;
            EventEntryID = eventEntryID;
            IsBOB = isBOB;
        }
        public int BreedID { get; set; }
        public int EventEntryID { get; set; }
        public bool IsBOB { get; set; }
    }
}
