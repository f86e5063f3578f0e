/*
 * Carries one group ID, passed to the constructor and publicly writable.
 */
namespace ShowManager.Client.Messages
{
    public class CheckIsGroupComplete
    {
        public CheckIsGroupComplete(int groupID)
        {
            GroupID = groupID;
        }

        public int GroupID { get; set; }
    }
}
