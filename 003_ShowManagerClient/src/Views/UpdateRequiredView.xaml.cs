using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for UpdateRequiredView.xaml
    /// </summary>
    public partial class UpdateRequiredView : UserControl
    {
        /// <summary>
        /// Loads the XAML, which holds the ShowID box.
        /// </summary>
        public UpdateRequiredView()
        {
            InitializeComponent();
        }
    }
}
