using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for EmailJudgesView.xaml
    /// </summary>
    public partial class EmailJudgesView : UserControl
    {
        public EmailJudgesView()
        {
            // Loads the XAML, which holds the entry container.
            InitializeComponent();
        }
    }
}
