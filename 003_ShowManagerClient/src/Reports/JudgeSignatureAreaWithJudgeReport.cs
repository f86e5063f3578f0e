/*
 * Produces a judge signature area report filled from a list of judge signature models, always with
 * the same report document.
 */
using ShowManager.Client.Model.Reports;
using System.Collections.Generic;

namespace ShowManager.Client.Reports
{
    class JudgeSignatureAreaWithJudgeReport : ReportBase<List<JudgeSignatureModel>>
    {
        public JudgeSignatureAreaWithJudgeReport(List<JudgeSignatureModel> judges, string reportName)
            : base(new JudgeSignatureAreaWithJudgeReportDocument(), judges, reportName)
        {

        }
    }
}
