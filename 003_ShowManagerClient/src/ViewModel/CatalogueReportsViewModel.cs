/*
 * Prints challenge certificates in bulk for a show from the domain model's event export.
 * ExecuteViewModelCommand sends PrePrintBobAndChallengeReport to a Yes/No confirmation, and only a
 * Yes starts DoPrinting. DoPrinting orders the normal-class entries by breed and groups them per
 * breed. For each breed it maps an entry to a certificate, copies show details onto it and sends
 * it to the bulk challenge printer, on tray 1 and, when the breed has more than one
 * challenge-eligible entry, also on tray 2. A busy message stays up for the whole run.
 */
using ShowManager.Client.Data.DAL;
using ShowManager.Common;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using ShowManager.Client.Model;
using ShowManager.Client.Properties;
using ShowManager.Client.Reports;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using ShowManager.Client.Data;
using Telerik.Reporting;
using AutoMapper;

namespace ShowManager.Client.ViewModel
{

    public class CatalogueReportsViewModel : SMViewModelBase
    {

        public CatalogueReportsViewModel(SmClientDomainModel domainModel) : base(domainModel)
        {
        }

        public override void OnLoad()
        {

        }

        /// <summary>
        /// Reads through to the domain model on every access, so it always reflects the export the
        /// domain model holds at that moment.
        /// </summary>
        public Catalogue.Data.Contracts.EventExport EventExport
        {
            get
            {
                return this.LocalDomainModel.EventExportData;
            }
        }


                #region Commands

        public override void ExecuteViewModelCommand(string parameter)
        {
            if (parameter == "PrePrintBobAndChallengeReport")
            {
                PrintBobAndCertificates();
            }
            else
            {
                // Every other parameter goes to the base handler.
                base.ExecuteViewModelCommand(parameter);
            }
        }

        private void PrintBobAndCertificates()
        {

            ShowMessageBox("Are you sure you want to print all the Challenge and Best of Breed? Once this starts you can not close the application."
                    , "Print Challenges?"
                    , (x) =>
                    {
                        // Printing starts only on Yes; No prints nothing.
                        if (x == MessageBoxResult.Yes)
                        {
                            DoPrinting();
                        }
                    }
                    , MessageBoxImage.Question
                    , MessageBoxButton.YesNo);


        }



        private void DoPrinting()
        {
            ShowBusyText("Prepare Data for Certificates...");

            // GroupBy keeps the order in which each breed first appears, so the groups come out by
            // breed group, then breed order, then breed ID.
            var challengeNonNoviceClass = this.EventExport.GetNormalClassEntryList().OrderBy(x => x.Dog.Breed.BreedGroupID).ThenBy(x => x.Dog.Breed.BreedOrder).ThenBy(x => x.Dog.Breed.BreedID)
                .GroupBy(x => x.Dog.Breed.BreedID).ToList();

            if (Settings.Default.InTestingMode)
            {
                // Testing mode keeps only the first two breeds in that order.
                challengeNonNoviceClass = challengeNonNoviceClass.Take(2).ToList();
            }

            challengeNonNoviceClass.ForEach(g =>
            {
                //Challenge Certificates
                var entryList = g.Where(x => x.Class.ClassName != "18").ToList();
                if (entryList != null)
                {
                    // Entries whose class name is "18" were dropped above. One or more entries in
                    // challenge-eligible classes print a certificate on tray 1, and two or more
                    // print a second on tray 2. So 3 eligible entries give two certificates, and 1
                    // gives one.
                    if (entryList.Count(x => x.Class.IncludeInChallenge) > 0)
                    {
                        var challengeCert = Mapper.Map<Catalogue.Data.Contracts.EntryExport, ChallengeCertificateForShow>(entryList.First());
                        // Show name, state name, state code and event date come from the show and
                        // are set after mapping, so they replace any mapped values.
                        FillChallengeCertificateForShowFromEntryExport(challengeCert, EventExport.Show);
                        var reportCtrl = new ChallengeBasicReport(new List<ChallengeCertificateForShow> { challengeCert }, "EVLAVIK", "");
                        reportCtrl.PrintReport(Settings.Default.BulkChallengePrinterName, null, Settings.Default.Tray1Name);
                    }

                    if (entryList.Count(x => x.Class.IncludeInChallenge) > 1)
                    {
                        var challengeCert = Mapper.Map<Catalogue.Data.Contracts.EntryExport, ChallengeCertificateForShow>(entryList.First());
                        FillChallengeCertificateForShowFromEntryExport(challengeCert, EventExport.Show);
                        var reportCtrl = new ChallengeBasicReport(new List<ChallengeCertificateForShow> { challengeCert }, "EVLAVIK", "");
                        reportCtrl.PrintReport(Settings.Default.BulkChallengePrinterName, null, Settings.Default.Tray2Name);
                    }
                }
            });


            HideBusyText();

        }

        /// <summary>
        /// Reads show.Club.State, so a show without a club, or a club without a state, throws a
        /// NullReferenceException.
        /// </summary>
        private void FillChallengeCertificateForShowFromEntryExport(ChallengeCertificateForShow cert, Catalogue.Data.Contracts.Show show)
        {
            cert.ShowName = show.ShowName;
            cert.StateName = show.Club.State.StateName;
            cert.StateCode = show.Club.StateCode;
            cert.EventDate = show.ShowDate;
        }


                #endregion



        #region Properties

        /// <summary>
        /// These overrides return the same values as CatalogueReportsMenuModel.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "Show Reports";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return $"CatalogueReportsViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.page.multiple.png";
            }
        }

        #endregion


    }
}
