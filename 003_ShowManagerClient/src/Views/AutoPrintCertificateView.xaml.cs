/*
 * Only loads the view's XAML layout through InitializeComponent; the control adds no behaviour of
 * its own.
 */
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for AutoPrintCertificateView.xaml
    /// </summary>
    public partial class AutoPrintCertificateView : UserControl
    {
        public AutoPrintCertificateView()
        {
            InitializeComponent();
        }
    }
}
