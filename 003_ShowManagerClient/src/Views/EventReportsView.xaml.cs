using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for EventReportsView.xaml
    /// </summary>
    public partial class EventReportsView : UserControl
    {
        public EventReportsView()
        {
            InitializeComponent();
        }
    }
}
