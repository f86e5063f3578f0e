/*
 * Code-behind for the breed result view; its constructor only loads the layout declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
    /// <summary>
    /// Interaction logic for BreedResultView.xaml
    /// </summary>
    public partial class BreedResultView : UserControl
    {
        public BreedResultView()
        {
            InitializeComponent();
        }
    }
}
