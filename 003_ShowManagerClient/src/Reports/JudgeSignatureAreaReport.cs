/*
 * Produces a judge signature area report with a fixed document and an empty string as its data.
 */
using ShowManager.Client.Model.Reports;

namespace ShowManager.Client.Reports
{
    class JudgeSignatureAreaReport : ReportBase<string>
    {
        public JudgeSignatureAreaReport(string reportName)
            : base(new JudgeSignatureAreaReportDocument(), "", reportName)
        {

        }
    }
}
