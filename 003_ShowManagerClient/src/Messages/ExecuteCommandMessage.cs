/*
 * Holds one command name string, set after construction.
 */
namespace ShowManager.Client.Messages
{
    public class ExecuteCommandMessage
    {
        public string CommandName { get; set; }
    }
}
