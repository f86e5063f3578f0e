/*
 * Holds one untyped selected item, assigned through its setter since no constructor takes it.
 */
namespace ShowManager.Client.Messages
{
    public class CenterListboxItemMessage
    {
        public object SelectedItem { get; set; }
    }
}
