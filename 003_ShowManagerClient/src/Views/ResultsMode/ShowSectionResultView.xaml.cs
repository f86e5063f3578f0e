/*
 * Code-behind for a WPF user control with no code of its own apart from loading its XAML.
 */
using ShowManager.Client.Messages;
using ShowManager.Client.ViewModel;
using ShowManager.Client.ViewModel.ResultsMode;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
  /// <summary>
  /// Interaction logic for ShowSectionResultView.xaml
  /// </summary>
  public partial class ShowSectionResultView : UserControl
  {
    public ShowSectionResultView()
    {
      // Creates the elements and wires the event handlers declared in the markup.
      InitializeComponent();
    }
  }
}
