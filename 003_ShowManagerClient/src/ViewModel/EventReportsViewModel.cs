/*
 * Handles the commands of the Reports screen. Some parameters switch to another screen by sending
 * a change-view-model message. Two of them build report data from the event export data in the
 * shared domain model, export it to the working directory and open the resulting file. Report
 * building first announces a busy state. ExportAndOpenReport then runs the export on a background
 * task and clears the busy state on the UI thread, whether the export succeeds or fails. Any
 * parameter not listed falls through to the base handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Diagnostics;
using ShowManager.Client.Messages;
using ShowManager.Catalogue.Data.Contracts;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using ShowManager.Client.Model;
using ShowManager.Client.Model.Reports;

namespace ShowManager.Client.ViewModel
{
    public class EventReportsViewModel : SMViewModelBase
    {
        public EventReportsViewModel(Data.SmClientDomainModel domainModel) :base(domainModel)
        {
        }
        public override void OnLoad()
        {
            // A non-empty TitleName is shown in place of DisplayName, so this adds the show's name
            // to the title each time the screen loads.
            TitleName = $"Reports - {this.LocalDomainModel.EventExportData.Show.DisplayName}";
        }

        public override void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                case "ChallengeCertificate":
                    // The user setting picks which challenge-certificate screen opens. Both paths
                    // only send a ChangeViewModelMessage naming that screen.
                    if (Properties.Settings.Default.DualPrinterMode)
                    {
                        SendChangeViewModelCommand("PrintChallengeReportDualPrinterViewModel");
                    }
                    else
                    {
                        SendChangeViewModelCommand("PrintChallengeReportViewModel");
                    }
                    break;
                case "ShowEventReportsViewModel":
                case "AddJudgeSignatureViewModel":
                case "AutoPrintCertificateViewModel":
                    // These parameters are already view model names, so they are passed through
                    // unchanged.
                    SendChangeViewModelCommand(parameter);
                    break;
                case "PrintJudgeSignatureArea":
                    this.CreateJudgeSignatureArea();
                    break;
                case "BreedScoreCardReport":
                    this.CreateBreedScoreCards();
                    break;

                default:
                    base.ExecuteViewModelCommand(parameter);
                    break;
            }
        }
        private void CreateJudgeSignatureArea()
        {
            Messenger.Default.Send(new IsBusyMessage(@"Creating Report, please wait..."));
            string reportName = @"JudgeSignatureArea";

            // Grouping by JudgeID gives one signature entry per distinct judge, named from that
            // judge's first list row. For example, a judge listed for three breeds still yields a
            // single entry.
            List<JudgeSignatureModel> judgeSignatures = LocalDomainModel.EventExportData.JudgeList
                    .GroupBy(x => x.JudgeID).Select(x => new JudgeSignatureModel
                    {
                        JudgeName = x.First().JudgeName
                    }).ToList();
            Reports.JudgeSignatureAreaWithJudgeReport report = new Reports.JudgeSignatureAreaWithJudgeReport(judgeSignatures, reportName);
            ExportAndOpenReport(() => report.ExportReport(LocalDomainModel.GetWorkingDirectory().FullName));
        }

        /// <summary>
        /// One score card per breed with entries, in group and breed order, saying whether the
        /// breed has dogs and bitches entered.
        /// </summary>
        private void CreateBreedScoreCards()
        {
            Messenger.Default.Send(new IsBusyMessage(@"Creating Report, please wait..."));
            var show = LocalDomainModel.EventExportData.Show;
            // HasMale is true when any entry in the breed has Gender true, and HasFemale when any
            // has Gender false. A breed with two entries, both Gender true, gets HasMale true and
            // HasFemale false.
            List<BreedScoreCard> scoreCards = LocalDomainModel.EventExportData.GetNormalClassEntryList()
                    .GroupBy(x => x.Dog.Breed.BreedID).Select(x => new BreedScoreCard
                    {
                        GroupNumber = x.First().Dog.Breed.BreedGroup.GroupNumber,
                        BreedSortOrder = x.First().Dog.Breed.BreedOrder,
                        BreedName = x.First().Dog.Breed.BreedName,
                        ClubName = show.Club.ClubName,
                        ShowShortName = show.ShowShortName,
                        ShowDate = show.ShowDate,
                        HasMale = x.Any(e => e.Dog.Gender),
                        HasFemale = x.Any(e => !e.Dog.Gender)
                    }).OrderBy(x => x.GroupNumber).ThenBy(x => x.BreedSortOrder).ToList();
            var report = new Reports.BreedScoreCardReport(scoreCards, "BreedScoreCards");
            ExportAndOpenReport(() => report.ExportReport(LocalDomainModel.GetWorkingDirectory().FullName));
        }

        /// <summary>
        /// The export delegate must return the path of the file it wrote. That path is then opened
        /// through the shell, so the default application for the file type displays it.
        /// </summary>
        private void ExportAndOpenReport(Func<string> export)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var newFileName = export();
                    Process.Start(new ProcessStartInfo(newFileName) { UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    // Any failure in export or opening is reported as a dialog message rather than
                    // thrown, because nothing awaits this task.
                    this.ShowMessageBox(ex.Message.ToString(), "Error Printing", null);
                    return;
                }
                finally
                {
                    // The finally block runs even after the return in catch. The busy state is
                    // cleared on the UI thread through the dispatcher, since this code runs on a
                    // background task.
                    ExecuteOnUIThread(() =>
                    {
                        HideBusyText();
                    });
                }
            });
        }

        public override string DisplayName
        {
            get
            {
                return "Reports";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return "EventReportsViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get { return @"/UI/ButtonImages/appbar.page.multiple.png"; }
        }
    }
}
