/*
 * Code-behind for the auto-print certificate parent control, whose constructor only runs
 * InitializeComponent to load its XAML layout.
 */
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for AutoPrintCertificateParentView.xaml
    /// </summary>
    public partial class AutoPrintCertificateParentView : UserControl
    {
        public AutoPrintCertificateParentView()
        {
            InitializeComponent();
        }
    }
}
