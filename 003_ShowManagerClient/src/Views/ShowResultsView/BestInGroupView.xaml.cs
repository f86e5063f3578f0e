/*
 * Code-behind for a WPF user control whose constructor just builds its XAML-declared layout.
 */
using ShowManager.Client.ViewModel;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ShowResultsView
{
  /// <summary>
  /// Interaction logic for BestInGroupView.xaml
  /// </summary>
  public partial class BestInGroupView : UserControl
  {
    public BestInGroupView()
    {
      InitializeComponent();
    }
  }
}
