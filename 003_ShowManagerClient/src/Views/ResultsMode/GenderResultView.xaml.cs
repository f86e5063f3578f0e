/*
 * Code-behind for a WPF user control that adds no logic beyond building its XAML-declared content
 * in the constructor.
 */
using ShowManager.Client.ViewModel.ResultsMode;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
  /// <summary>
  /// Interaction logic for GenderResultView.xaml
  /// </summary>
  public partial class GenderResultView : UserControl
  {
    public GenderResultView()
    {
      InitializeComponent();
    }
  }
}
