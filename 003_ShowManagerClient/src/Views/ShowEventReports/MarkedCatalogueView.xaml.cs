using ShowManager.BLL.Enums.Mobile;
using ShowManager.Client.ViewModels;
using ShowManager.Client.ViewModels.ShowEventParticipant;
using ShowManager.DataAccess.Mode.Mobile;
using ShowManager.DataAccess.Mode.Mobile.Tests;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static ShowManager.Client.ViewModels.PrintChallengeReportVM;

namespace ShowManager.Client.Views.ShowEventReports
{
  /// <summary>
  /// Interaction logic for MarkedCatalogueView.xaml
  /// </summary>
  public partial class MarkedCatalogueView : UserControl
  {
    /// <summary>
    /// The report's content and layout come entirely from the XAML and its bindings; the
    /// constructor only loads the markup.
    /// </summary>
    public MarkedCatalogueView()
    {
      InitializeComponent();
    }

  
  }
}
