/*
 * Code-behind for the start kiosk control; the constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for StartKioskView.xaml
    /// </summary>
    public partial class StartKioskView : UserControl
    {
        public StartKioskView()
        {
            InitializeComponent();
        }
       
    }
}
