/*
 * Holds a content string and an integer percent; no range is enforced on Percent.
 */
namespace ShowManager.Client.Messages
{
    public class ProgressChangedMessage
    {
        public string Content { get; set; }
        public int Percent { get; set; }
    }
}
