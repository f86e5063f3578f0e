/*
 * Holds a view-model name string and a CollapseMenu flag.
 */
namespace ShowManager.Client.Messages
{
    public class ChangeViewModelMessage
    {
        public string ViewModelName { get; set; }
        public bool CollapseMenu { get; set; }
    }
}
