/*
 * Menu entry that supplies a button caption, an icon path and the view model name
 * PrintChallengeReportDualPrinterViewModel for printing challenge reports on two printers.
 */
namespace ShowManager.Client.ViewModel
{
    public class PrintChallengeReportDualPrinterMenuModel : MainMenuModelBase
    {
        #region Menu stuff

        public override string DisplayName
        {
            get { return "Print Challenge - Dual Printer"; }
        }

        public override string ViewModelName
        {
            get { return "PrintChallengeReportDualPrinterViewModel"; }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.page.multiple.png"; }
        }
        #endregion Menu stuff

    }
}
