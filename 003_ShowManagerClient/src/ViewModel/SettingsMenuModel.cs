/*
 * Supplies fixed values for a main-menu entry: the header text, the name of the view model it
 * refers to, and the path of its button icon image.
 */
using ShowManager.Client.Data;
using ShowManager.Client.Properties;
using System.Net.Http;
using System.Windows;

namespace ShowManager.Client.ViewModel
{
    public class SettingsMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get { return "Settings"; }
        }
        public override string ViewModelName
        {
            get { return "SettingsViewModel"; }
        }

        public override object ButtonIconURI
        {
            get { return @"/UI/ButtonImages/appbar.settings.png"; }
        }
    }
}
