/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML markup.
 */
using ShowManager.Client.Messages;
using ShowManager.Client.ViewModel;
using ShowManager.Client.ViewModel.ResultsMode;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
  /// <summary>
  /// Interaction logic for GroupSectionResultPanelView.xaml
  /// </summary>
  public partial class GroupSectionResultPanelView : UserControl
  {
    public GroupSectionResultPanelView()
    {
      // Elements named in the XAML stay null until this call has run.
      InitializeComponent();
    }
  }
}
