using System.Windows.Controls;

namespace ShowManager.Client.Views
{
	/// <summary>
	/// Interaction logic for KioskEventView.xaml
	/// </summary>
	public partial class KioskEventView : UserControl
	{
		/// <summary>
		/// Loads the XAML, which holds the exhibit number box.
		/// </summary>
		public KioskEventView()
		{
			InitializeComponent();
		}
	}
}
