/*
 * Prepares a neuter best in show certificate report from best in group certificate models, and the
 * NeuterBISType setting chooses the layout. The PC-date override runs first in both constructors,
 * so later steps see the rewritten dates. When document profiles are supplied, DoPrintCertificate
 * selects between two paths. One builds print rows with the stored print places; the other chooses
 * a layout plus the profile named by NeuterShowCertificateDocumentProfile.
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
    class NeuterBestInShowReport : ReportBase<List<BestInGroupCertificateModel>>
    {
        /// <summary>
        /// This form always ends with a TelerikReportDocument assigned and sets no DocumentProfile.
        /// </summary>
        public NeuterBestInShowReport(List<BestInGroupCertificateModel> items, string reportTitle)
            :base(null, items, reportTitle)
        {
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x =>
                {
                    x.EventDate = DateTime.Now.Date;
                    // Rebuilt from EventDate in day, short month, year form, using the current
                    // culture's month names.
                    x.ShowDateName = x.EventDate.ToString("dd MMM yyyy");
                });
            }


            if (Properties.Settings.Default.NeuterBISType == "DogsAust")
            {
                TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
            }
            else if(Properties.Settings.Default.NeuterBISType == "EVLAVIKCh")
            {
                // EVLAVIKCh uses the best in group EVLAVIK layout here, not the best in show one.
                TelerikReportDocument = new BestInGroupEvlavikWithSignatureReportDocument();
            }
            else
            {
                // Any NeuterBISType other than the two exact matches, empty included, gets the
                // neuter in show EVLAVIK layout.
                TelerikReportDocument = new NeuterInShowCertificateEVLAVIKReportDocument();
            }
        }


        /// <summary>
        /// The profile setting read here is NeuterShowCertificateDocumentProfile, not one named
        /// after NeuterBISType.
        /// </summary>
        public NeuterBestInShowReport(List<BestInGroupCertificateModel> items, string reportTitle, List<DocumentProfile> documentProfiles)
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

            // On true, this constructor assigns neither a layout nor a DocumentProfile.
            if (DoPrintCertificate())
            {
                using (LiteDatabaseService dbService = new LiteDatabaseService())
                {
                    // The read happens within a using block, so the database service is released
                    // before mapping starts.
                    PrintPlaces = dbService.GetPrintCertificateList();
                }

                // ToList runs the mapping at once with the rewritten dates. A null Dog, Breed,
                // BreedGroup or Owner throws NullReferenceException, and an ExhibitNumber that
                // Convert.ToInt32 cannot convert aborts construction.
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

                if (Properties.Settings.Default.NeuterBISType == "DogsAust")
                {
                    TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
                }
                else if (Properties.Settings.Default.NeuterBISType == "EVLAVIKCh")
                {
                    TelerikReportDocument = new BestInGroupEvlavikWithSignatureReportDocument();
                }
                else
                {
                    TelerikReportDocument = new NeuterInShowCertificateEVLAVIKReportDocument();

                }

                var profileName = Properties.Settings.Default.NeuterShowCertificateDocumentProfile;
                // FirstOrDefault gives null when no Id equals the setting and the first match when
                // several do. Where throws ArgumentNullException if documentProfiles is null.
                DocumentProfile = documentProfiles.Where(x => x.Id == profileName).FirstOrDefault();
            }
        }
    }
}
