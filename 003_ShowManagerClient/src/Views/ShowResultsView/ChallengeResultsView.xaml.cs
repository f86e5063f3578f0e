/*
 * Code-behind for a WPF user control whose only work is building its XAML content.
 */
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using ShowManager.Client.UI.ExtensionMethods;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ShowResultsView
{
  /// <summary>
  /// Interaction logic for ChallengeResultsView.xaml
  /// </summary>
  public partial class ChallengeResultsView : UserControl
  {
    public ChallengeResultsView()
    {
      // Must run first, since it creates the elements named in the markup.
      InitializeComponent();
    }
  }
}
