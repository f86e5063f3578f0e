using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for CatalogueReportsView.xaml
    /// </summary>
    public partial class CatalogueReportsView : UserControl
    {
        public CatalogueReportsView()
        {
            InitializeComponent();
        }
    }
}
