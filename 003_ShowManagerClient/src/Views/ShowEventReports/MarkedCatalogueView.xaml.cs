/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content.
 */
using ShowManager.Client.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ShowManager.Client.Views.ShowEventReports
{
  /// <summary>
  /// Interaction logic for MarkedCatalogueView.xaml
  /// </summary>
  public partial class MarkedCatalogueView : UserControl
  {
    public MarkedCatalogueView()
    {
      // Until this call, elements named in the markup are unset.
      InitializeComponent();
    }

  
  }
}
