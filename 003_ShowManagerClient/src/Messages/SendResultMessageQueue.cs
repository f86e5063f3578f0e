/*
 * Holds one flag, SendAllResults, which is false unless set.
 */
namespace ShowManager.Client.Messages
{
    public class SendResultMessageQueue
    {
        public bool SendAllResults { get; set; }
    }
}
