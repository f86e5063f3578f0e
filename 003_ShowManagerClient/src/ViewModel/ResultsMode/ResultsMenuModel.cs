/*
 * Supplies the fixed display name, view model key and icon path that the main menu shows for the
 * show results entry.
 */
namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class ResultsMenuModel : MainMenuModelBase
    {
        #region IMainMenuViewModel Members

        public override string DisplayName
        {
            get { return "Show Results"; }
        }

        public override string ViewModelName
        {
            get
            {
                return "ResultsViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.connection.1x.png"; }
        }
        #endregion
    }
}
