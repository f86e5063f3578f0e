/*
 * Code-behind for the exit kiosk control; its constructor loads the XAML layout through
 * InitializeComponent and adds no behaviour of its own.
 */
using log4net;
using ShowManager.Client.Constants;
using ShowManager.Blazor.Contracts;
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for ExitKioskView.xaml
    /// </summary>
    public partial class ExitKioskView : UserControl
    {
        public ExitKioskView()
        {
            InitializeComponent();
        }
    }
}
