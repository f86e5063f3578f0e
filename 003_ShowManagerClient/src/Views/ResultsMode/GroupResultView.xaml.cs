using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
  /// <summary>
  /// Interaction logic for GroupResultView.xaml
  /// </summary>
  public partial class GroupResultView : UserControl
  {
    /// <summary>
    /// The markup defines the group display; no code-behind logic runs.
    /// </summary>
    public GroupResultView()
    {
      InitializeComponent();
    }
  }
}
