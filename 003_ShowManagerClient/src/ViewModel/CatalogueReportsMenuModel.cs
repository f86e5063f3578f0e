/*
 * Supplies the Show Reports main-menu entry as three fixed MainMenuModelBase overrides;
 * CatalogueReportsViewModel returns the same caption, view model name and icon path from its own
 * overrides.
 */
using ShowManager.Client.Model;
using System.ComponentModel;

namespace ShowManager.Client.ViewModel
{
    public class CatalogueReportsMenuModel : MainMenuModelBase
    {

        public override string DisplayName
        {
            get
            {
                return "Show Reports";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return $"CatalogueReportsViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.page.multiple.png";
            }
        }
    }
}
