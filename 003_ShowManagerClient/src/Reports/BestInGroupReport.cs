/*
 * Prepares a best in group certificate report from a list of certificate models and chooses its
 * layout from application settings. Either constructor may first stamp each item with the PC's
 * current date. The three-argument constructor then asks DoPrintCertificate. On true it loads
 * PrintPlaces from the local database and maps the items into PrintCertificateModel rows;
 * otherwise it picks a report document and a matching document profile.
 */
using ShowManager.Client.Data;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.Model.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ShowManager.Client.Reports
{
    class BestInGroupReport : ReportBase<List<BestInGroupCertificateModel>>
    {
        /// <summary>
        /// The base gets null for the document, and TelerikReportDocument is set below from the
        /// GroupCertificateType setting.
        /// </summary>
        public BestInGroupReport(List<BestInGroupCertificateModel> items, string reportTitle)
            :base(null, items, reportTitle)
        {
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x =>
                {
                    x.EventDate = DateTime.Now.Date;
                    // Rebuilt from EventDate as a two-digit day, the current culture's short month
                    // name and a four-digit year.
                    x.ShowDateName = x.EventDate.ToString("dd MMM yyyy");
                });
            }

            // This is an exact, case-sensitive match, so any other value, including an empty one,
            // gets the plain best in group layout.
            if (Properties.Settings.Default.GroupCertificateType == "DogsAust")
            {
                TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
            }
            else if(Properties.Settings.Default.GroupCertificateType == "EVLAVIKCh")
            {
                TelerikReportDocument = new BestInGroupEvlavikWithSignatureReportDocument();
            }
            else
            {
                TelerikReportDocument = new BestInGroupReportDocument();
            }
        }


        public BestInGroupReport(List<BestInGroupCertificateModel> items, string reportTitle, List<DocumentProfile> documentProfiles)
            : base(null, items, reportTitle)
        {
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x =>
                {
                    x.EventDate = DateTime.Now.Date;
                    x.ShowDateName = x.EventDate.ToString("dd MMM yyyy");
                });
            }

            // On true, no TelerikReportDocument or DocumentProfile is set here, and the items
            // travel as CertificateModels instead.
            if (DoPrintCertificate())
            {
                using (LiteDatabaseService dbService = new LiteDatabaseService())
                {
                    // The service is disposed as soon as the list has been read.
                    PrintPlaces = dbService.GetPrintCertificateList();
                }

                // ToList runs the mapping now, after the date rewrite, so EventDate carries the
                // rewritten ShowDateName. A null Dog, Breed, BreedGroup or Owner throws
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
                if (Properties.Settings.Default.GroupCertificateType == "DogsAust")
                {
                    TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
                }
                else if (Properties.Settings.Default.GroupCertificateType == "EVLAVIKCh")
                {
                    TelerikReportDocument = new BestInGroupEvlavikWithSignatureReportDocument();
                }
                else
                {
                    TelerikReportDocument = new BestInGroupReportDocument();
                }

                var profileName = Properties.Settings.Default.GroupCertificateDocumentProfile;
                // The first profile whose Id equals the setting is used. No match leaves
                // DocumentProfile null, and a null documentProfiles throws ArgumentNullException.
                DocumentProfile = documentProfiles.Where(x => x.Id == profileName).FirstOrDefault();
            }

        }
    }
}
