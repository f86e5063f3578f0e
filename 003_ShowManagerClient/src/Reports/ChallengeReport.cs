using ShowManager.Client.Constants;
using ShowManager.Client.Data;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.Model.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting;

namespace ShowManager.Client.Reports
{
    /// <summary>
    /// Challenge, best of breed, CACIB and A20 certificates, with the layout picked by the
    /// challenge type code.
    /// </summary>
    class ChallengeReport : ReportBase<List<ChallengeCertificateReportModel>>
    {
        /// <summary>
        /// Plain layout constructor: always builds a Telerik document for the type.
        /// </summary>
        public ChallengeReport(List<ChallengeCertificateReportModel> items, string challengeType, string reportTitle)
            : base(GetReportDocument(challengeType), items, reportTitle)
        {
            SetPCDate(items);
        }

        /// <summary>
        /// Profile-aware constructor for one certificate: it builds the layout for the type (the
        /// preview shows it) and either fills CertificateModels for printing the whole certificate
        /// or picks the document profile of the given ID (none when empty).
        /// </summary>
        public ChallengeReport(ChallengeCertificateReportModel item, string challengeType, string documentProfileID, string reportTitle, List<DocumentProfile> documentProfiles)
            : base(GetReportDocument(challengeType), new List<ChallengeCertificateReportModel> { item }, reportTitle)
        {
            SetPCDate(ReportDataSource);

            if (DoPrintCertificate())
            {
                using (var dbService = new LiteDatabaseService())
                {
                    PrintPlaces = dbService.GetPrintCertificateList();
                }

                CertificateModels = ReportDataSource.Select(x => new PrintCertificateModel
                {
                    EventEntryID = x.EventEntryID,
                    BreedName = x.Dog.Breed.BreedName,
                    CatalogueNumber = Convert.ToInt32(x.ExhibitNumber),
                    ClubName = x.ShowName,
                    DogRegisteredName = x.Dog.RegisteredName,
                    DogRegistrationNumber = x.Dog.RegistrationNumber,
                    EventDate = x.ShowDateName,
                    EventName = x.ShowName,
                    Gender = x.Dog.DogGenderName,
                    GroupName = x.Dog.Breed.BreedGroup.GroupName,
                    JudgeName = x.JudgeName,
                    OwnerMembershipNumber = x.Dog.Owner.RegistrationNumber,
                    OwnerName = x.Dog.Owner.RegisteredName,
                    StateCode = x.ShowStateCode,
                    StateName = x.ShowStateName,
                    SecretaryName = x.SecretaryName,
                    CertificateType = x.CertificateType,
                    Points = x.Points
                }).ToList();
            }
            else
            {
                DocumentProfile = documentProfiles.Where(x => x.Id == documentProfileID).FirstOrDefault();
            }
        }

        private static void SetPCDate(List<ChallengeCertificateReportModel> items)
        {
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x => x.ShowDateName = DateTime.Now.Date.ToString("dd MMM yyyy"));
            }
        }

        /// <summary>
        /// The layout of a challenge type code; an unknown code throws.
        /// </summary>
        private static Report GetReportDocument(string challengeType)
        {
            switch (challengeType)
            {
                case ChallengeTypes.Traditional:
                    return new ChallengeCertificateReportDocument();
                case ChallengeTypes.EVLAVIK:
                case ChallengeTypes.EVLAVIK_OldNeuter:
                case ChallengeTypes.DogsAust:
                case ChallengeTypes.NZ.DogsNewZealand:
                    return new ChallengeCertificateEvlavikReportDocument();
                case ChallengeTypes.CACIB:
                    return new CacibCertificateReportDocument();
                case ChallengeTypes.A20:
                case A20Types.DogsAustA20:
                    return new A20CertificateReportDocument();
                default:
                    throw new NotImplementedException("Unknown challenge type " + challengeType);
            }
        }
    }
}
