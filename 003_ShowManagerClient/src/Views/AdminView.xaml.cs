using ShowManager.Client.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for AdminView.xaml
    /// </summary>
    public partial class AdminView : UserControl
    {
        public AdminView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox does not bind, so the typed password is handed to the view model here.
        /// </summary>
        private void AdminPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = (AdminViewModel)DataContext;
            viewModel.AdminPassword = AdminPasswordBox.Password;
            viewModel.ViewModelCommand.RaiseCanExecuteChanged();
        }
    }
}
