using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for MainShowView.xaml
    /// </summary>
    public partial class MainShowView : UserControl
    {
        public MainShowView()
        {
            InitializeComponent();
        }
    }
}
