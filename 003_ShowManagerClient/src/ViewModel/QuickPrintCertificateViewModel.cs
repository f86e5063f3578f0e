/*
 * Lets a user look up the certificates earned by an exhibit number and print one of them. Setting
 * ExhibitNumber rebuilds the Certificates list through QuickPrintHelper.GetCertificates and sets a
 * status line. PrintCommand passes the chosen QuickPrintHelper to its Print method against the
 * same domain model. Kiosk mode reuses this view model through a subclass that changes only its
 * names.
 */
using GalaSoft.MvvmLight.Command;
using ShowManager.Client.Data;
using System;
using System.Collections.ObjectModel;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Menu entry for quick print. MainWindow maps and gates the literal name "QuickPrintViewModel".
    /// </summary>
    public class QuickPrintMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get { return "Quick Print"; }
        }

        public override string ViewModelName
        {
            get { return "QuickPrintViewModel"; }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.printer.text.png"; }
        }
    }

    /// <summary>
    /// An exhibit number gives the certificates that entry has earned; the chosen one is printed
    /// and marked printed. Needs a loaded event.
    /// </summary>
    public class QuickPrintCertificateViewModel : SMViewModelBase
    {
        private int? _exhibitNumber;
        private string _statusMessage;
        private ObservableCollection<QuickPrintHelper> _certificates;
        private RelayCommand<QuickPrintHelper> _printCommand;

        public QuickPrintCertificateViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        public override void OnLoad()
        {
            // Uses the overridable DisplayName, so the Kiosk subclass shows "Kiosk Event - "
            // followed by the show's name. Resetting ExhibitNumber also empties the list and sets
            // the prompt.
            TitleName = string.Format("{0} - {1}", DisplayName, LocalDomainModel.EventExportData.Show.DisplayName);
            ExhibitNumber = null;
        }

        /// <summary>
        /// Each change lists the certificates of the entries with this number.
        /// </summary>
        public int? ExhibitNumber
        {
            get { return _exhibitNumber; }
            set
            {
                _exhibitNumber = value;
                RaisePropertyChanged(() => ExhibitNumber);
                // Cleared first, so a cleared number or one with no certificates never leaves the
                // previous number's list showing.
                Certificates.Clear();
                if (_exhibitNumber.HasValue)
                {
                    QuickPrintHelper.GetCertificates(LocalDomainModel, _exhibitNumber.Value).ForEach(x => Certificates.Add(x));
                    // For example, exhibit 57 with no certificates gives "No certificates for
                    // exhibit 57."
                    StatusMessage = Certificates.Count == 0 ? string.Format("No certificates for exhibit {0}.", _exhibitNumber) : "Choose the certificate to print.";
                }
                else
                {
                    StatusMessage = "Enter the exhibit number.";
                }
            }
        }

        public ObservableCollection<QuickPrintHelper> Certificates
        {
            get
            {
                // Created once and afterwards only cleared and refilled, so the view stays bound
                // to the same collection.
                if (_certificates == null)
                    _certificates = new ObservableCollection<QuickPrintHelper>();
                return _certificates;
            }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                _statusMessage = value;
                RaisePropertyChanged(() => StatusMessage);
            }
        }

        public RelayCommand<QuickPrintHelper> PrintCommand
        {
            get
            {
                if (_printCommand == null)
                    _printCommand = new RelayCommand<QuickPrintHelper>(x => PrintCertificate(x));
                return _printCommand;
            }
        }

        private void PrintCertificate(QuickPrintHelper certificate)
        {
            ShowBusyText("Printing certificate...");
            try
            {
                // A false result from Print is shown as a printer warning. An exception is caught
                // below and shown in a message box with its text.
                if (certificate.Print(LocalDomainModel))
                {
                    WarningText = string.Empty;
                    ShowSuccessToast(string.Format("{0} {1} printed", certificate.EntryExport.ExhibitNumber, certificate.Description));
                }
                else
                {
                    WarningText = "The certificate did not print, please check the printer.";
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message, "Error Printing", null);
            }
            // Sits outside the try, so the busy text is hidden after a success, a false result or
            // a caught exception alike.
            HideBusyText();
        }

        public override string DisplayName
        {
            get { return "Quick Print"; }
        }

        public override string ViewModelName
        {
            // The literal differs from the class name, unlike KioskEventViewModel's nameof value,
            // and matches QuickPrintMenuModel's ViewModelName.
            get { return "QuickPrintViewModel"; }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.printer.text.png"; }
        }
    }
}
