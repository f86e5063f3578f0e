/*
 * Code-behind for a WPF user control whose constructor only loads the content declared in its
 * XAML.
 */
using ShowManager.Client.ViewModel.ResultsMode;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
  /// <summary>
  /// Interaction logic for BreedSectionResultView.xaml
  /// </summary>
  public partial class BreedSectionResultView : UserControl
  {
    public BreedSectionResultView()
    {
      InitializeComponent();
    }
  }
}
