/*
 * Offers a menu entry and a screen that switch the app from Kiosk mode back to Show mode, but only
 * after the user types the Show ID of an event file stored on this computer. The typed ID drives
 * whether the command can run. The check reads the event file list asynchronously, then saves the
 * mode setting and asks the menu to rebuild.
 */
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Client.Properties;
using System.Linq;
using System.Threading.Tasks;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Menu entry for leaving Kiosk mode.
    /// </summary>
    public class ExitKioskMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get { return "Exit Kiosk"; }
        }

        public override string ViewModelName
        {
            get { return nameof(ExitKioskViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.monitor.png"; }
        }
    }

    /// <summary>
    /// Leaves Kiosk mode as StartKioskViewModel's "ExitKiosk" does, once the Show ID typed matches
    /// an event file on this computer, so an exhibitor cannot leave it.
    /// </summary>
    public class ExitKioskViewModel : SMViewModelBase
    {
        private int? _showID;

        public ExitKioskViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        public override void OnLoad()
        {
            // Both are cleared on each load, so a previous attempt's ID and warning never show
            // when the screen is opened again.
            ShowID = null;
            WarningText = string.Empty;
        }

        public int? ShowID
        {
            get { return _showID; }
            set
            {
                _showID = value;
                RaisePropertyChanged(() => ShowID);
                // CanExecuteViewModelCommand reads ShowID, so the command is re-queried here to
                // enable the button once an ID is typed.
                ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        public override void ExecuteViewModelCommand(string parameter)
        {
            // ExitKiosk is started without being awaited, so this returns before the file list is
            // read. The outcome appears later, either through the saved mode and menu refresh or
            // through WarningText.
            if (parameter == "ExitKiosk")
                ExitKiosk();
        }

        public override bool CanExecuteViewModelCommand(string parameter)
        {
            return ShowID.HasValue;
        }

        private async Task ExitKiosk()
        {
            var eventFiles = await LocalDomainModel.GetEventFileListTaskAsync();
            if (eventFiles.Any(x => x.EventID == ShowID))
            {
                Settings.Default.AppMode = "Show";
                Settings.Default.Save();
                MessengerInstance.Send(new RefreshMenuMessage());
            }
            else
            {
                WarningText = "The Show ID does not match a show on this computer.";
            }
        }

        public override string DisplayName
        {
            get { return "Exit Kiosk"; }
        }

        public override string ViewModelName
        {
            get { return nameof(ExitKioskViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.monitor.png"; }
        }
    }
}
