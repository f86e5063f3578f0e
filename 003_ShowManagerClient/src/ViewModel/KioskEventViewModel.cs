using ShowManager.Client.Data;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Kiosk mode's page for the loaded event: an exhibitor types an exhibit number, sees the
    /// certificates that entry has earned and prints one; in Kiosk mode ReportBase prints the
    /// whole certificate on blank paper.
    /// </summary>
    public class KioskEventViewModel : QuickPrintCertificateViewModel
    {
        public KioskEventViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        public override string DisplayName
        {
            get { return "Kiosk Event"; }
        }

        public override string ViewModelName
        {
            get { return nameof(KioskEventViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.printer.text.png"; }
        }
    }
}
