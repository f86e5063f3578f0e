/*
 * Supplies the main-menu entry for the tools screen by overriding three MainMenuModelBase
 * properties with constants; ToolsViewModel's own overrides repeat the same caption, name and
 * icon.
 */
using ShowManager.Client.Model;
using System.ComponentModel;

namespace ShowManager.Client.ViewModel
{
    public class ToolsMenuModel : MainMenuModelBase
    {

        public override string DisplayName
        {
            get
            {
                return "Tools";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return $"ToolsViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.tools.png";
            }
        }
    }
}
