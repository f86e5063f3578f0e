/*
 * Prepares a neuter best in group certificate report from best in group certificate models, and
 * the NeuterGroupCertificateType setting chooses the layout. Either constructor can first
 * overwrite item dates with the PC's current day. The three-argument one branches on
 * DoPrintCertificate. One branch builds print rows and print places from the local database; the
 * other chooses a layout and the profile named by NeuterGroupCertificateDocumentProfile.
 */
using ShowManager.Client.Data;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.Model.Reports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.Reports
{
    class NeuterBestInGroupReport : ReportBase<List<BestInGroupCertificateModel>>
    {
        /// <summary>
        /// This form sets TelerikReportDocument in every case, after the base received null.
        /// </summary>
        public NeuterBestInGroupReport(List<BestInGroupCertificateModel> items, string reportTitle)
            :base(null, items, reportTitle)
        {
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x =>
                {
                    x.EventDate = DateTime.Now.Date;
                    x.ShowDateName = x.EventDate.ToString("dd MMM yyyy");
                });
            }

            // Exact string match; an unknown or empty value falls through to the neuter group EVLAVIK
            // layout.
            if (Properties.Settings.Default.NeuterGroupCertificateType == "DogsAust")
            {
                // DogsAust shares its document with the best in group and best in show reports.
                TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
            }
            else if(Properties.Settings.Default.NeuterGroupCertificateType == "EVLAVIKCh")
            {
                TelerikReportDocument = new BestInGroupEvlavikWithSignatureReportDocument();
            }
            else
            {
               TelerikReportDocument = new NeuterGroupCertificateEVLAVIKReportDocument();
            }
        }

        /// <summary>
        /// documentProfiles is read only on the non-printing path and is never touched on the
        /// printing path.
        /// </summary>
        public NeuterBestInGroupReport(List<BestInGroupCertificateModel> items, string reportTitle, List<DocumentProfile> documentProfiles)
            : base(null, items, reportTitle)
        {
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x =>
                {
                    x.EventDate = DateTime.Now.Date;
                    // ShowDateName is kept in step with EventDate because the print rows below
                    // take their EventDate text from ShowDateName.
                    x.ShowDateName = x.EventDate.ToString("dd MMM yyyy");
                });
            }

            // On true, no layout or DocumentProfile is assigned here, and CertificateModels and
            // PrintPlaces carry the data instead.
            if (DoPrintCertificate())
            {
                using (LiteDatabaseService dbService = new LiteDatabaseService())
                {
                    // The using block disposes the service right after the print list is read.
                    PrintPlaces = dbService.GetPrintCertificateList();
                }

                // ToList maps every item immediately, with the same fields as best in group
                // certificates, Points included. A null Dog, Breed, BreedGroup or Owner throws
                // NullReferenceException, and an ExhibitNumber that Convert.ToInt32 cannot convert
                // aborts construction.
                CertificateModels = items.Select(x => new PrintCertificateModel
                {
                    EventEntryID = x.EventEntryID,
                    BreedName = x.Dog.Breed.BreedName,
                    CatalogueNumber = (System.Convert.ToInt32(x.ExhibitNumber)),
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
                if (Properties.Settings.Default.NeuterGroupCertificateType == "DogsAust")
                {
                    TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
                }
                else if (Properties.Settings.Default.NeuterGroupCertificateType == "EVLAVIKCh")
                {
                    TelerikReportDocument = new BestInGroupEvlavikWithSignatureReportDocument();
                }
                else
                {
                    // Unknown or empty values fall back to the neuter group EVLAVIK layout, as in
                    // the two-argument constructor.
                    TelerikReportDocument = new NeuterGroupCertificateEVLAVIKReportDocument();
                }

                var profileName = Properties.Settings.Default.NeuterGroupCertificateDocumentProfile;
                // The first profile with a matching Id is used. With none, DocumentProfile stays
                // null, and a null documentProfiles throws ArgumentNullException.
                DocumentProfile = documentProfiles.Where(x => x.Id == profileName).FirstOrDefault();
            }
        }
    }
}
