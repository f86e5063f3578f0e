/*
 * Describes the "Kiosk Event" main menu entry: its button label, its icon path, and the name of
 * the view model it opens. The menu base class reads these overridden properties.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ShowManager.Client.Data;
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.ViewModel
{
    #region MainMenuMessage

    public class KioskEventMenuModel : MainMenuModelBase
    {

        public override string DisplayName
        {
            get
            {
                return "Kiosk Event";
            }
        }

        public override string ViewModelName
        {
            get
            {
                // nameof keeps this string in step with the class name if KioskEventViewModel is
                // renamed.
                return nameof(KioskEventViewModel);
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.printer.text.png";
            }
        }
    }

    #endregion

}
