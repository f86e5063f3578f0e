/*
 * Code-behind for the judge signature control; the constructor only builds the XAML content.
 */
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
   
    public partial class AddJudgeSignatureView : UserControl
    {
        public AddJudgeSignatureView()
        {
            InitializeComponent();
        }
    }
}
