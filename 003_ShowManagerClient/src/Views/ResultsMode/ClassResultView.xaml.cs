using System.Windows.Controls;

namespace ShowManager.Client.Views.ResultsMode
{
    /// <summary>
    /// One class of one sex: its entries, placed in the order they are picked.
    /// </summary>
    public partial class ClassResultView : UserControl
    {
        public ClassResultView()
        {
            InitializeComponent();
        }
    }
}
