/*
 * Builds a basic challenge certificate report whose layout comes from the challengeType argument
 * rather than a setting, after optionally stamping each certificate with the PC's current date.
 */
using ShowManager.Client.Model;
using ShowManager.Client.Properties;
using System;
using System.Collections.Generic;

namespace ShowManager.Client.Reports
{
    class ChallengeBasicReport : ReportBase<List<ChallengeCertificateForShow>>
    {
        /// <summary>
        /// This constructor takes no document profiles, so it never sets DocumentProfile or print
        /// certificate data.
        /// </summary>
        public ChallengeBasicReport(List<ChallengeCertificateForShow> challengeList, string challengeType, string reportTitle)
            :base(null, challengeList, reportTitle)
        {
            // Only EventDate is overwritten here; the printed ShowDateName follows it.
            if (Settings.Default.UsePCDateForCertificateDate)
            {
                challengeList.ForEach(x => {
                    // The date rewrite runs before the challenge type is checked, so it has
                    // already happened when an unknown type throws.
                    x.EventDate = DateTime.Now.Date;
                });
            }

            // Only "EVLAVIK" and "Traditional" are accepted; anything else, including null, throws
            // during construction.
            switch (challengeType)
            {
                case "EVLAVIK":
                    TelerikReportDocument = new ChallengeCertificateEvlavikBasicReportDocument();
                    break;

                case "Traditional":
                    TelerikReportDocument = new ChallengeCertificateBasicReportDocument();
                    break;

                default:
                    throw new NotImplementedException("Unknow challenge type "+ challengeType);
            }
        }
    }
}
