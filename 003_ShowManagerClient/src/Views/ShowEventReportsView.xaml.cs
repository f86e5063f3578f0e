using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for ShowEventReportsView.xaml
    /// </summary>
    public partial class ShowEventReportsView : UserControl
    {
        public ShowEventReportsView()
        {
            InitializeComponent();
        }
    }
}
