/*
 * Pairs a breed ID with an event entry ID, both supplied to the constructor and publicly writable.
 */
namespace ShowManager.Client.Messages
{
    public class PrintCacibCertificateMessage
    {
        public PrintCacibCertificateMessage(int breedID, int eventEntryID)
        {
            BreedID = breedID;
            EventEntryID = eventEntryID;
        }
        public int BreedID { get; set; }
        public int EventEntryID { get; set; }
    }
}
