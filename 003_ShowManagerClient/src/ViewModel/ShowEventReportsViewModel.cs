/*
 * Builds, for the loaded event, a list of breeds showing who holds each certificate and how far
 * each group's judging has got, and prints those certificates on request. On each load the event's
 * entries are first brought up to date from the stored results. LoadBreedList then groups the
 * normal-class entries by breed, works out the certificates each entry has earned and keeps their
 * holders as EntryResult objects. All three print commands go through PrintCertificate, which
 * looks the certificate up again by exhibit number and copies the printed flags back onto the
 * holder shown in the list.
 */
using AutoMapper;
using GalaSoft.MvvmLight.Command;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Constants;
using ShowManager.Client.Data;
using ShowManager.Client.Model;
using ShowManager.Client.ViewModel.ShowEventReports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Per group and breed, the award holders of the loaded event (best of breed, challenge, their
    /// neuter ones, CACIB and reserve CACIB, A20) with each group's completion, printing their
    /// certificates; the marked catalogue hangs under it.
    /// </summary>
    public class ShowEventReportsViewModel : SMViewModelBase
    {
        /// <summary>
        /// Rebuilt whole on each load, ordered by group and then by breed.
        /// </summary>
        private List<PrintBreedHelper> _breedList;
        private MarkedCatalogueViewModel _markedCatalogue;
        private RelayCommand<EntryResult> _printChallengeCommand;
        private RelayCommand<EntryResult> _printCacibCommand;
        private RelayCommand<EntryResult> _printA20Command;

        public ShowEventReportsViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        public override void OnLoad()
        {
            TitleName = string.Format("{0} - {1}", DisplayName, LocalDomainModel.EventExportData.Show.DisplayName);
            // A new marked catalogue is made on every load, so it works from the event data as it
            // stands at that time.
            MarkedCatalogue = new MarkedCatalogueViewModel(LocalDomainModel);
            LoadBreedList();
        }

        public List<PrintBreedHelper> BreedList
        {
            get { return _breedList; }
            set
            {
                _breedList = value;
                RaisePropertyChanged(() => BreedList);
            }
        }

        public MarkedCatalogueViewModel MarkedCatalogue
        {
            get { return _markedCatalogue; }
            set
            {
                _markedCatalogue = value;
                RaisePropertyChanged(() => MarkedCatalogue);
            }
        }

        /// <summary>
        /// Best of breed or challenge certificate of the holder given (neuter ones included).
        /// </summary>
        public RelayCommand<EntryResult> PrintChallengeCommand
        {
            get
            {
                if (_printChallengeCommand == null)
                    _printChallengeCommand = new RelayCommand<EntryResult>(x => PrintCertificate(x, CertificateTypes.BOB, CertificateTypes.CH, CertificateTypes.BNOB, CertificateTypes.NCH));
                return _printChallengeCommand;
            }
        }

        public RelayCommand<EntryResult> PrintCacibCommand
        {
            get
            {
                if (_printCacibCommand == null)
                    _printCacibCommand = new RelayCommand<EntryResult>(x => PrintCertificate(x, CertificateTypes.CACIB1, CertificateTypes.CACIB2));
                return _printCacibCommand;
            }
        }

        public RelayCommand<EntryResult> PrintA20Command
        {
            get
            {
                if (_printA20Command == null)
                    _printA20Command = new RelayCommand<EntryResult>(x => PrintCertificate(x, CertificateTypes.A20));
                return _printA20Command;
            }
        }

        /// <summary>
        /// The breeds with entries in normal classes, in group and breed order, each with the
        /// holders of the certificates its entries' placings earn.
        /// </summary>
        private void LoadBreedList()
        {
            var export = LocalDomainModel.EventExportData;
            // The stored results bring the event's placings up to date.
            LocalDomainModel.UpdateEntryListFromDbResult(LocalDomainModel.GetLiteDatabaseService().GetCatalogueEntryResults(), export);

            var groups = new List<GroupHelper>();
            var breeds = new List<PrintBreedHelper>();
            // Certificates are worked out only after the stored results have been applied above. A
            // breed with no entry in the normal-class list does not appear.
            foreach (var breedEntries in export.GetNormalClassEntryList().GroupBy(x => x.Dog.Breed.BreedID))
            {
                var breed = breedEntries.First().Dog.Breed;
                // Each group's helper is built once, for the first breed met in it, and is shared
                // by every later breed of that group, so its completion flags are computed once
                // per load.
                var group = groups.FirstOrDefault(x => x.GroupID == breed.GroupID);
                if (group == null)
                {
                    var groupEntries = LocalDomainModel.GetEntryExportForGroupSection(breed.GroupID, BreedSections.Normal);
                    // Classes in which every entry has a non-zero status are skipped, and All over
                    // no classes is true. Example: class A has two present entries, one with
                    // ClassInGroup set, and class B is all absent; the result is true. A group
                    // with every entry absent also counts as true.
                    group = new GroupHelper
                    {
                        GroupID = breed.GroupID,
                        GroupName = breed.BreedGroup?.GroupName,
                        IsGroupComplete = LocalDomainModel.IsGroupSectionComplete(breed.GroupID, BreedSections.Normal),
                        IsNeuterGroupComplete = LocalDomainModel.IsGroupSectionComplete(breed.GroupID, BreedSections.Neuter),
                        // Each class of the group with an entry present has its class in group.
                        IsClassInGroupComplete = groupEntries.GroupBy(x => x.Class.ClassID).Where(x => x.Any(e => e.EntryResultStatusID == 0)).All(x => x.Any(e => e.ClassInGroup))
                    };
                    groups.Add(group);
                }

                // Each entry may yield several certificates, depending on its placings and on
                // whether the show is an A20 show.
                var certificates = breedEntries.SelectMany(x => QuickPrintHelper.GetEarnedCertificates(x, export.Show.A20Show)).ToList();
                var a20 = Holders(certificates, CertificateTypes.A20);
                // Single awards take the first holder found. CACIB and reserve CACIB keep every
                // holder, and the A20 holders are split by Dog.Gender, with true going to A20Dog.
                breeds.Add(new PrintBreedHelper
                {
                    BreedID = breed.BreedID,
                    BreedName = breed.BreedName,
                    BreedSequenceOrder = breed.BreedOrder,
                    GroupID = group.GroupID,
                    GroupName = group.GroupName,
                    GroupSequenceOrder = breed.BreedGroup?.SequenceOrder ?? 0,
                    GroupHelper = group,
                    BOB = Holders(certificates, CertificateTypes.BOB).FirstOrDefault(),
                    Challenge = Holders(certificates, CertificateTypes.CH).FirstOrDefault(),
                    NeuterBOB = Holders(certificates, CertificateTypes.BNOB).FirstOrDefault(),
                    NeuterChallenge = Holders(certificates, CertificateTypes.NCH).FirstOrDefault(),
                    CacibList = Holders(certificates, CertificateTypes.CACIB1),
                    ResCacibList = Holders(certificates, CertificateTypes.CACIB2),
                    A20Dog = a20.FirstOrDefault(x => x.Dog.Gender),
                    A20Bitch = a20.FirstOrDefault(x => !x.Dog.Gender)
                });
            }
            // Breeds with no group get GroupSequenceOrder 0, so they sort ahead of groups with a
            // higher order.
            BreedList = breeds.OrderBy(x => x.GroupSequenceOrder).ThenBy(x => x.BreedSequenceOrder).ToList();
        }

        private static List<EntryResult> Holders(List<QuickPrintHelper> certificates, string certificateType)
        {
            // AutoMapper builds new EntryResult objects on every call. A dog holding two awards
            // therefore appears as separate objects, and a printed flag set on one is not seen on
            // the other.
            return certificates.Where(x => x.CertificateType == certificateType).Select(x => Mapper.Map<EntryExport, EntryResult>(x.EntryExport)).ToList();
        }

        /// <summary>
        /// Prints the holder's certificate of one of the given types; its printed flag then shows
        /// on the list.
        /// </summary>
        private void PrintCertificate(EntryResult holder, params string[] certificateTypes)
        {
            // Certificates are fetched again by exhibit number, then narrowed to this holder's
            // entry and the given types. Only the first match, in the order GetCertificates
            // returns, is printed on each use.
            var certificate = QuickPrintHelper.GetCertificates(LocalDomainModel, holder.ExhibitNumber)
                .FirstOrDefault(x => x.EntryExport.EventEntryID == holder.EventEntryID && certificateTypes.Contains(x.CertificateType));
            // With no matching certificate, nothing happens and no message is shown.
            if (certificate == null)
                return;

            ShowBusyText("Printing certificate...");
            try
            {
                if (certificate.Print(LocalDomainModel))
                {
                    // All three flags are copied from the printed certificate's entry, whichever
                    // type was printed.
                    holder.ChallengePrinted = certificate.EntryExport.ChallengePrinted;
                    holder.CacibPrinted = certificate.EntryExport.CacibPrinted;
                    holder.A20Printed = certificate.EntryExport.A20Printed;
                    ShowSuccessToast(string.Format("{0} {1} printed", holder.ExhibitNumber, certificate.Description));
                }
                else
                {
                    WarningText = "The certificate did not print, please check the printer.";
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message, "Error Printing", null);
            }
            // Outside the try, so the busy text is cleared after a success, a false result or an
            // exception alike.
            HideBusyText();
        }

        public override void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                // These two names switch to another view. Every other parameter goes to the base
                // class.
                case "EventReportsViewModel":
                case "EmailJudgesViewModel":
                    SendChangeViewModelCommand(parameter);
                    break;
                default:
                    base.ExecuteViewModelCommand(parameter);
                    break;
            }
        }

        public override string DisplayName
        {
            get { return "Show Reports"; }
        }

        public override string ViewModelName
        {
            get { return nameof(ShowEventReportsViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.page.multiple.png"; }
        }
    }
}
