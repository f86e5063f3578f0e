using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for ShowToolsView.xaml
    /// </summary>
    public partial class ShowToolsView : UserControl
    {
        public ShowToolsView()
        {
            InitializeComponent();
        }
    }
}
