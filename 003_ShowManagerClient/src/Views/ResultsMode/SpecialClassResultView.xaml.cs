/*
 * Code-behind for the special class result view; its constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
    /// <summary>
    /// Interaction logic for SpecialClassResultView.xaml
    /// </summary>
    public partial class SpecialClassResultView : UserControl
    {
        public SpecialClassResultView()
        {
            InitializeComponent();
        }
    }
}
