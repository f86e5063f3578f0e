/*
 * Code-behind for the results view, whose constructor only loads the layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
    /// <summary>
    /// Interaction logic for ResultsView.xaml
    /// </summary>
    public partial class ResultsView : UserControl
    {
        public ResultsView()
        {
            InitializeComponent();
        }
    }
}
