/*
 * Keeps the selected item of the mainlb list box scrolled to the centre, reacting to its own
 * selection changes and to CenterListboxItemMessage broadcasts on the default messenger.
 */
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using ShowManager.Client.UI.ExtensionMethods;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ShowResultsView
{
  /// <summary>
  /// Interaction logic for ClassResultsView.xaml
  /// </summary>
  public partial class ClassResultsView : UserControl
  {
    public ClassResultsView()
    {
      InitializeComponent();

      // The subscription is keyed to this control, and each message supplies the item to centre.
      Messenger.Default.Register<CenterListboxItemMessage>(this, (x) =>
      {
        // The scroll is queued asynchronously on this control's dispatcher rather than run during
        // the send.
        Dispatcher.BeginInvoke(new System.Action(() =>
        {
          this.mainlb.ScrollToCenterOfView(x.SelectedItem);
        }));
      });
    }

    /// <summary>
    /// Re-centres mainlb on its current selection.
    /// </summary>
    private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      this.mainlb.ScrollToCenterOfView(this.mainlb.SelectedItem);
    }
  }
}
