/*
 * Code-behind for the quick-print certificate control, which passes mouse-wheel scrolling from a
 * list view up to its parent.
 */
using log4net;
using ShowManager.Client.Constants;
using ShowManager.Blazor.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ShowManager.Client.Views
{
	/// <summary>
	/// Interaction logic for QuickPrintCertificateView.xaml
	/// </summary>
	public partial class QuickPrintCertificateView : UserControl
	{
		public QuickPrintCertificateView()
		{
			InitializeComponent();
		}
		private void ListView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (!e.Handled)
			{
				// Marks the preview as handled so the list view does not scroll itself.
				e.Handled = true;
				// Re-raises the wheel with the same delta as a MouseWheel event on the parent so
				// the outer container scrolls; the sender must be a Control whose Parent is a
				// UIElement.
				var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
				{
					RoutedEvent = UIElement.MouseWheelEvent,
					Source = sender
				};
				var parent = ((Control)sender).Parent as UIElement;
				parent.RaiseEvent(eventArg);
			}
		}
	}
}
