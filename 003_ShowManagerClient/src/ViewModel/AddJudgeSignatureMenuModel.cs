/*
 * Supplies a main-menu entry as three fixed MainMenuModelBase overrides, a caption, a view model
 * name and an icon path, with the icon path shared with the Show Reports entry.
 */
using ShowManager.Client.Model;
using System.ComponentModel;

namespace ShowManager.Client.ViewModel
{
    public class AddJudgeSignatureMenuModel : MainMenuModelBase
    {

        public override string DisplayName
        {
            get
            {
                return "Add Judge Signature";
            }
        }

        public override string ViewModelName
        {
            get
            {
                // The interpolated string has no placeholders, so it is plain constant text.
                return $"AddJudgeSignatureViewModel";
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
