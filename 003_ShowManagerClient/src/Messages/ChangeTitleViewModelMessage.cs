/*
 * Carries a reference to an SMViewModelBase instance, set after construction.
 */
using ShowManager.Client.ViewModel;

namespace ShowManager.Client.Messages
{
    public class ChangeTitleViewModelMessage
    {
        public SMViewModelBase ViewModel { get; set; }
    }
}
