/*
 * Prepares a class in group certificate report and picks one of three layouts from the
 * ClassCertificateType setting. The optional PC-date rewrite always runs first. When document
 * profiles are supplied, DoPrintCertificate decides between two paths. One builds
 * PrintCertificateModel rows with the stored print places; the other assigns a layout plus the
 * profile named by ClassCertificateDocumentProfile.
 */
using ShowManager.Client.Model.Reports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.Reports
{
    class ClassInGroupReport : ReportBase<List<ClassInGroupCertificateModel>>
    {
        /// <summary>
        /// This form always assigns a TelerikReportDocument after passing null to the base.
        /// </summary>
        public ClassInGroupReport(List<ClassInGroupCertificateModel> items, string reportTitle)
            :base(null, items, reportTitle)
        {
            // ShowDateName is rebuilt so the printed text matches EventDate.
            if (Properties.Settings.Default.UsePCDateForCertificateDate)
            {
                items.ForEach(x =>
                {
                    x.EventDate = DateTime.Now.Date;
                    x.ShowDateName = x.EventDate.ToString("dd MMM yyyy");
                });
            }

            // These are exact, case-sensitive matches, so any other value, empty included, gets
            // the class in group layout.
            if (Properties.Settings.Default.ClassCertificateType == "DogsAust")
            {
                TelerikReportDocument = new ClassReportDocument();
            }
            else if (Properties.Settings.Default.ClassCertificateType == "DogsAustNoClassName")
            {
                TelerikReportDocument = new ClassReportDocumentNoClassName();
            }
            else
            {
                TelerikReportDocument = new ClassInGroupReportDocument();
            }
        }

        /// <summary>
        /// Only this three-argument form can take the print certificate path.
        /// </summary>
        public ClassInGroupReport(List<ClassInGroupCertificateModel> items, string reportTitle, List<Data.DAL.DocumentProfile> documentProfiles)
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

            // On true, the layout and DocumentProfile are left unassigned here, and the rendering
            // data comes from CertificateModels and PrintPlaces.
            if (DoPrintCertificate())
            {
                using (var dbService = new Data.LiteDatabaseService())
                {
                    // The read happens inside a using block, so the database service is disposed
                    // right after.
                    PrintPlaces = dbService.GetPrintCertificateList();
                }

                // Unlike the best in group mapping, these rows carry ClassName and
                // ClassAwardDescription (from ClassDisplayName), take StateCode and StateName from
                // the item's own fields and set no Points. ToList runs the mapping now. A null
                // Dog, Breed, BreedGroup or Owner throws NullReferenceException, and an
                // ExhibitNumber that Convert.ToInt32 cannot convert aborts construction.
                CertificateModels = items.Select(x => new PrintCertificateModel
                {
                    EventEntryID = x.EventEntryID,
                    BreedName = x.Dog.Breed.BreedName,
                    CatalogueNumber = (System.Convert.ToInt32(x.ExhibitNumber)),
                    ClassName = x.ClassName,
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
                    StateCode = x.StateCode,
                    StateName = x.StateName,
                    SecretaryName = x.SecretaryName,
                    CertificateType = x.CertificateType,
                    ClassAwardDescription = x.ClassDisplayName
                }).ToList();
            }
            else
            {
                if (Properties.Settings.Default.ClassCertificateType == "DogsAust")
                {
                    TelerikReportDocument = new ClassReportDocument();
                }
                else if (Properties.Settings.Default.ClassCertificateType == "DogsAustNoClassName")
                {
                    TelerikReportDocument = new ClassReportDocumentNoClassName();
                }
                else
                {
                    TelerikReportDocument = new ClassInGroupReportDocument();
                }


                var profileName = Properties.Settings.Default.ClassCertificateDocumentProfile;
                // No matching Id leaves DocumentProfile null, and duplicates resolve to the first
                // match. A null documentProfiles throws ArgumentNullException from Where.
                DocumentProfile = documentProfiles.Where(x => x.Id == profileName).FirstOrDefault();
            }
        }
    }
}
