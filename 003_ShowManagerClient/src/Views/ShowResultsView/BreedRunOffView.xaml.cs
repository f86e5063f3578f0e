using System.Windows.Controls;

namespace ShowManager.Client.Views.ShowResultsView
{
  /// <summary>
  /// Interaction logic for BreedRunOffView.xaml
  /// </summary>
  public partial class BreedRunOffView : UserControl
  {
    /// <summary>
    /// The markup defines the run-off display; no code-behind logic runs.
    /// </summary>
    public BreedRunOffView()
    {
      InitializeComponent();
    }
  }
}
