/*
 * Carries a text fixed at construction plus a CloseIsBusy flag, which is false unless set.
 */
namespace ShowManager.Client.Messages
{
    public class IsBusyMessage
    {
        public IsBusyMessage(string message)
        {
            Message = message;
        }
        public bool CloseIsBusy { get; set; }
        public string Message { get; private set; }
    }
}
