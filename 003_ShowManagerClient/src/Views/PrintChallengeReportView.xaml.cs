/*
 * Only loads the view's XAML layout through InitializeComponent; the control adds no behaviour of
 * its own.
 */
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for PrintChallengeReportView.xaml
    /// </summary>
    public partial class PrintChallengeReportView : UserControl
    {
        public PrintChallengeReportView()
        {
            InitializeComponent();
        }
    }
}
