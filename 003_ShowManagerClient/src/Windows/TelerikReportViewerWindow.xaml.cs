namespace ShowManager.Client.Windows
{
    using System.Windows;
    using ShowManager.Common;
    using Telerik.Reporting;

    /// <summary>
    /// Interaction logic for TelerikReportViewerWindow.xaml
    /// </summary>
    public partial class TelerikReportViewerWindow : Window
    {
        /// <summary>
        /// This window only hosts the report viewer defined in XAML.
        /// </summary>
        public TelerikReportViewerWindow()
        {
            InitializeComponent();
        }
    }
}
