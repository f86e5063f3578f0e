using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for MainKioskView.xaml
    /// </summary>
    public partial class MainKioskView : UserControl
    {
        /// <summary>
        /// Loads the XAML, which holds the empty layout grid.
        /// </summary>
        public MainKioskView()
        {
            InitializeComponent();
        }
    }
}
