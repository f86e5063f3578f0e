/*
 * Shows a Telerik report in a window: the second constructor sets the title, keeps the report in
 * Report, and gives it to the viewer through an InstanceReportSource before refreshing it.
 */
namespace ShowManager.Client.Windows
{
    using System.Windows;
    using ShowManager.Common;
    using Telerik.Reporting;

    /// <summary>
    /// Interaction logic for TelerikReportWindow.xaml
    /// </summary>
    public partial class TelerikReportWindow : Window
    {
        public TelerikReportWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the report under the title.
        /// </summary>
        public TelerikReportWindow(Report report, string title) : this()
        {
            // The this() call runs InitializeComponent before this body, so ReportViewer already
            // exists when it is set below.
            Title = title;
            Report = report;
            ReportViewer.ReportSource = new InstanceReportSource { ReportDocument = report };
            ReportViewer.RefreshReport();
        }

        public Report Report { get; }
    }
}
