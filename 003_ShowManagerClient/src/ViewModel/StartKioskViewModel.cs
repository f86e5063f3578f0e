/*
 * Supplies the "Kiosk Mode" menu entry and its view model, which switches the application between
 * kiosk and show mode. The switch is stored in the persisted AppMode setting, and a
 * RefreshMenuMessage is then broadcast. The menu entry's ViewModelName must match the view model's
 * ViewModelName, since both return nameof(StartKioskViewModel).
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Controls;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Client.Properties;

namespace ShowManager.Client.ViewModel
{
    #region MainMenuMessage

    public class StartKioskMenuModel : MainMenuModelBase
    {
        public override string ViewModelName
        {
            get
            {
                return nameof(StartKioskViewModel);
            }
        }

        public override string DisplayName
        {
            get
            {
                return "Kiosk Mode";
            }
        }



        /// <summary>
        /// This menu button uses the monitor icon, while the view model's own ButtonIconURI returns
        /// the printer icon.
        /// </summary>
        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.monitor.png";
            }
        }
    }

    #endregion


    #region ViewModel

    public class StartKioskViewModel : SMViewModelBase
    {
        private string _statusMessage;
        private string _updateText;

        public StartKioskViewModel(SmClientDomainModel dm)
            : base(dm)
        {
            // Gives users the warning text as soon as the view is created, before OnLoad runs.
            StatusMessage = "Kiosk Mode will allow a quick way to find a dog a print the entire certificate on blank paper. Check that your state is allowed to print the entire certificate before you enable Kiosk Mode.";
        }

        public override string ViewModelName
        {
            get
            {
                return nameof(StartKioskViewModel);
            }
        }

        public override string DisplayName
        {
            get
            {
                return "Start Kiosk";
            }
        }

        public string UpdateText
        {
            get
            {
                return _updateText;
            }

            set
            {
                _updateText = value;
                // The lambda form raises the change notification under the name "UpdateText"
                // without a hand-typed string.
                RaisePropertyChanged(() => UpdateText);
            }
        }

        public string StatusMessage
        {
            get
            {
                return _statusMessage;
            }

            set
            {
                _statusMessage = value;
                RaisePropertyChanged(() => StatusMessage);
            }
        }


        public override void OnLoad()
        {

        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.printer.text.png";
            }
        }


        /// <summary>
        /// The parameter string selects the mode to save. Any value other than "StartKiosk" or
        /// "ExitKiosk" falls through the switch and changes nothing.
        /// </summary>
        public override void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                case "StartKiosk":
                    Settings.Default.AppMode = "Kiosk";
                    // Save writes the setting to disk, so the chosen mode stays in effect after a
                    // restart.
                    Settings.Default.Save();
                    // The message is sent only after Save, so listeners that refresh the menu see
                    // the new AppMode value.
                    base.MessengerInstance.Send(new RefreshMenuMessage());

                    break;
                case "ExitKiosk":
                    Settings.Default.AppMode = "Show";
                    Settings.Default.Save();
                    base.MessengerInstance.Send(new RefreshMenuMessage());
                    break;
            }

        }

        /// <summary>
        /// Both commands are always enabled, so "StartKiosk" can run while the app is already in
        /// kiosk mode. Running it again just saves the same value once more.
        /// </summary>
        public override bool CanExecuteViewModelCommand(string parameter)
        {
            return true;
        }

    }

    #endregion

}
