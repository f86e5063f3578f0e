using ShowManager.Client.Data;
using ShowManager.Client.Properties;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// The challenge and BOB certificate screen when DualPrinterMode is off: both certificates go
    /// to the challenge printer.
    /// </summary>
    public class PrintChallengeReportViewModel : PrintChallengeReportDualPrinterViewModel
    {
        public PrintChallengeReportViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        protected override string BOBPrinterName => Settings.Default.ChallengePrinterName;

        public override string DisplayName
        {
            get { return "Print Challenge"; }
        }

        public override string ViewModelName
        {
            get { return "PrintChallengeReportViewModel"; }
        }
    }
}
