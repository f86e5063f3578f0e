/*
 * Prepares a best in show certificate report over best in group certificate models, with the
 * layout chosen by the ShowCertificateType setting. Dates are rewritten first, so any printed rows
 * pick them up. After that, the three-argument constructor either builds print rows and print
 * places or chooses a document and a profile.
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
    class BestInShowReport : ReportBase<List<BestInGroupCertificateModel>>
    {
        /// <summary>
        /// This two-argument form always assigns a TelerikReportDocument and does not set a
        /// DocumentProfile.
        /// </summary>
        public BestInShowReport(List<BestInGroupCertificateModel> items, string reportTitle)
            :base(null, items, reportTitle)
        {
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x =>
                {
                    // Date drops the time part, so the stored value is midnight of the current
                    // local day.
                    x.EventDate = DateTime.Now.Date;
                    x.ShowDateName = x.EventDate.ToString("dd MMM yyyy");
                });
            }


            if (Properties.Settings.Default.ShowCertificateType == "DogsAust")
            {
                TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
            }
            else if(Properties.Settings.Default.ShowCertificateType == "EVLAVIKCh")
            {
                TelerikReportDocument = new BestInShowEvlavikWithSignatureReportDocument();
            }
            else
            {
                // An unknown or empty ShowCertificateType falls back to the best in group layout,
                // not a best in show one.
                TelerikReportDocument = new BestInGroupReportDocument();
            }
        }


        public BestInShowReport(List<BestInGroupCertificateModel> items, string reportTitle, List<DocumentProfile> documentProfiles)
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

            // When this returns true, TelerikReportDocument is not assigned in this constructor
            // and no DocumentProfile is looked up.
            if (DoPrintCertificate())
            {
                using (LiteDatabaseService dbService = new LiteDatabaseService())
                {
                    PrintPlaces = dbService.GetPrintCertificateList();
                }

                // ToList maps each item one to one and runs now. EventDate takes ShowDateName, so
                // it shows the PC date when the override ran. StateCode and StateName come from
                // the show fields, and CatalogueNumber comes from Convert.ToInt32 on
                // ExhibitNumber, which throws when the value cannot be converted.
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

                if (Properties.Settings.Default.ShowCertificateType == "DogsAust")
                {
                    TelerikReportDocument = new DogsAustralia202112WithSignatureReportDocument();
                }
                else if (Properties.Settings.Default.ShowCertificateType == "EVLAVIKCh")
                {
                    TelerikReportDocument = new BestInShowEvlavikWithSignatureReportDocument();
                }
                else
                {
                    TelerikReportDocument = new BestInGroupReportDocument();
                }


                var profileName = Properties.Settings.Default.ShowCertificateDocumentProfile;
                // This reads ShowCertificateDocumentProfile. FirstOrDefault yields null when no
                // profile Id matches and the first profile when several do.
                DocumentProfile = documentProfiles.Where(x => x.Id == profileName).FirstOrDefault();
            }
        }
    }
}
