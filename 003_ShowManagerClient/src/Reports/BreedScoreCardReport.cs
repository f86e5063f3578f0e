/*
 * Wraps a list of breed score cards in a report that always uses the breed score card report
 * document.
 */
using ShowManager.Client.Model;
using System.Collections.Generic;

namespace ShowManager.Client.Reports
{
    class BreedScoreCardReport : ReportBase<List<BreedScoreCard>>
    {
        public BreedScoreCardReport(List<BreedScoreCard> breedScoreCards, string reportTitle)
            :base(new BreedScoreCardReportDocument(), breedScoreCards, reportTitle)
        {
            
        }
    }
}
