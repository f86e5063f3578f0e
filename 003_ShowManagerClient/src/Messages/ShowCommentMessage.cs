/*
 * Carries one event entry ID; the property is get-only, so it is fixed at construction.
 */
namespace ShowManager.Client.Messages
{
    public class ShowCommentMessage
    {
        public ShowCommentMessage(int eventEntryID)
        {
            EventEntryID = eventEntryID;
        }
        public int EventEntryID { get; }
    }
}
