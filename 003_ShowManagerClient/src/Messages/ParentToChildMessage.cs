/*
 * Holds a child name and an async command name as plain strings.
 */
namespace ShowManager.Client.Messages
{
    public class ParentToChildMessage
    {
        public string ChildName { get; set; }
        public string AsyncCommandName { get; set; }
    }
}
