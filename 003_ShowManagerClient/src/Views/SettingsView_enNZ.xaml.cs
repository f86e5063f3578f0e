using ShowManager.Client.Constants;
using System.Windows.Controls;

namespace ShowManager.Client.Views
{
    /// <summary>
    /// Interaction logic for SettingsView_enNZ.xaml
    /// </summary>
    public partial class SettingsView_enNZ : UserControl
	{
		/// <summary>
		/// InitializeComponent loads the XAML, so named elements are null until it runs.
		/// </summary>
		public SettingsView_enNZ()
		{
			InitializeComponent();
		}
	}
}
