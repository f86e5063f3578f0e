/*
 * Holds a parent name and a status text, both plain settable strings.
 */
namespace ShowManager.Client.Messages
{
    public class ChildToParentMessage
    {
        public string ParentName { get; set; }
        public string StatusText { get; set; }
    }
}
