/*
 * Children announce changes, breed moves, comment requests and print requests through the
 * messenger, and each one ends in a private handler here. Every switch of the current child goes
 * through CloseCurrentResult, which writes the old child's dirty results and disposes it before
 * SelectBreed asks the domain model for the next child. SaveChanges gathers dirty entry results
 * from whichever kind of child is shown, plus a breed's dirty gender sections, and hands them to
 * SaveResults. It then clears the dirty flags, copies recalculated points back when asked, and
 * refreshes the still-to-judge errors from a newly fetched group list. Comment text is edited in a
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GalaSoft.MvvmLight.CommandWpf;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using Dal = ShowManager.Client.Data.DAL;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    /// <summary>
    /// The results screen: the groups and breeds of the loaded event with what is still to be
    /// judged, and the chosen one's results as the current child. Every change the children
    /// announce is written back at once.
    /// </summary>
    public class ResultsViewModel : SMViewModelBase
    {
        private List<BreedGroupViewModel> _breedGroupList = new List<BreedGroupViewModel>();
        /// <summary>
        /// In this class it is set only in SelectBreed, right after CloseCurrentResult has saved
        /// and disposed the previous child, or cleared in CloseCurrentResult itself.
        /// </summary>
        private NotifyPropertyBaseClass _currentResultViewModel;
        private CatalogueEntryViewModel _commentEntry;
        /// <summary>
        /// A working copy of the comments: the entry's own Comments change only on SaveComment, so
        /// CancelComment needs no undo.
        /// </summary>
        private string _commentText;
        private RelayCommand<BreedViewModel> _selectBreedCommand;
        private RelayCommand _selectGeneralSpecialsCommand;

        public ResultsViewModel(SmClientDomainModel domainModel) : base(domainModel)
        {
            // Both save messages end in SaveChanges, but only SaveChangesMessage can ask for
            // points to be recalculated; a status-change save never does. The print requests go
            // through Print, so pending results are saved before printing.
            MessengerInstance.Register<ChangeBreedViewModelMessage>(this, x => ChangeBreed(x.BreedID));
            MessengerInstance.Register<SaveChangesMessage>(this, x => SaveChanges(x.CalcPoints));
            MessengerInstance.Register<SaveChangesMessageFromStatusChange>(this, x => SaveChanges(false));
            MessengerInstance.Register<ShowCommentMessage>(this, x => ShowComment(x.EventEntryID));
            MessengerInstance.Register<PrintCertificatesMessage>(this, x => Print(() => LocalDomainModel.PrintCertificates(x.BreedGroupID, x.BreedSectionID, x.CertificateType)));
            MessengerInstance.Register<PrintCacibCertificateMessage>(this, x => Print(() => LocalDomainModel.PrintCacibCertificate(x.BreedID, x.EventEntryID)));
        }

        public override string DisplayName => "Show Results";

        public override string ViewModelName => "ResultsViewModel";

        public override object ButtonIconURI => "/UI/ButtonImages/appbar.connection.1x.png";

        /// <summary>
        /// Special classes, each group with its "Specials" item, and the general specials.
        /// </summary>
        public List<BreedGroupViewModel> BreedGroupList
        {
            get => _breedGroupList;
            set
            {
                _breedGroupList = value;
                RaisePropertyChanged(() => BreedGroupList);
            }
        }

        /// <summary>
        /// A BreedResultViewModel, GroupResultPanelViewModel, ShowResultPanelViewModel or
        /// SpecialClassResultViewModel.
        /// </summary>
        public NotifyPropertyBaseClass CurrentResultViewModel
        {
            get => _currentResultViewModel;
            set
            {
                _currentResultViewModel = value;
                RaisePropertyChanged(() => CurrentResultViewModel);
            }
        }

        /// <summary>
        /// The entry whose comments are being read or edited; null when none is.
        /// </summary>
        public CatalogueEntryViewModel CommentEntry
        {
            get => _commentEntry;
            set
            {
                _commentEntry = value;
                RaisePropertyChanged(() => CommentEntry);
                // IsCommentOpen has no setter of its own, so it is announced here whenever the
                // entry changes.
                RaisePropertyChanged(() => IsCommentOpen);
            }
        }

        public bool IsCommentOpen => CommentEntry != null;

        public string CommentText
        {
            get => _commentText;
            set
            {
                _commentText = value;
                RaisePropertyChanged(() => CommentText);
            }
        }

        public RelayCommand<BreedViewModel> SelectBreedCommand => _selectBreedCommand ?? (_selectBreedCommand = new RelayCommand<BreedViewModel>(SelectBreed));

        /// <summary>
        /// Passing null is how SelectBreed knows to show the general specials.
        /// </summary>
        public RelayCommand SelectGeneralSpecialsCommand => _selectGeneralSpecialsCommand ?? (_selectGeneralSpecialsCommand = new RelayCommand(() => SelectBreed(null)));

        public override void OnLoad()
        {
            // Saves and disposes whatever child was left open before the list is replaced; later
            // saves pair the new BreedViewModel instances by position.
            CloseCurrentResult();
            BreedGroupList = LocalDomainModel.GetBreedGroupList();
        }

        public override void BeforeCloseViewModel()
        {
            base.BeforeCloseViewModel();
            CloseCurrentResult();
        }

        /// <summary>
        /// "SaveComment" stores the edited comments of the entry, "CancelComment" leaves them.
        /// </summary>
        public override void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                case "SaveComment":
                    // Assumes a comment is open, as set by ShowComment. Marking the result dirty
                    // is what makes SaveChanges pick it up.
                    CommentEntry.CatalogueEntryResultViewModel.Comments = CommentText;
                    CommentEntry.CatalogueEntryResultViewModel.IsDirty = true;
                    CommentEntry = null;
                    // SaveChanges finds the entry through the current child's entry list, not
                    // through CommentEntry, so clearing CommentEntry first loses nothing.
                    SaveChanges(false);
                    break;
                case "CancelComment":
                    CommentEntry = null;
                    break;
            }
        }

        /// <summary>
        /// Shows a breed (BreedID above 0) with its neighbours in the list, a group's specials, a
        /// special class, or with null the general specials, in place of the current child.
        /// </summary>
        private void SelectBreed(BreedViewModel breed)
        {
            CloseCurrentResult();
            if (breed == null)
            {
                CurrentResultViewModel = LocalDomainModel.GetShowResultViewModel(BreedGroupList);
            }
            else if (breed.IsSpecialClass)
            {
                CurrentResultViewModel = LocalDomainModel.GetSpecialClassResultViewModel(breed.SpecialClassID);
            }
            else if (breed.IsGroupSpecials)
            {
                // First throws if no loaded group has the item's GroupID.
                CurrentResultViewModel = LocalDomainModel.GetGroupResultViewModel(BreedGroupList.First(x => x.BreedGroupID == breed.GroupID));
            }
            else
            {
                var breedResult = LocalDomainModel.GetBreedResultViewModel(breed.BreedID);
                var breeds = GetBreedList();
                // IndexOf compares references, so the item must be the instance held in
                // BreedGroupList, as the one ChangeBreed finds is.
                var index = breeds.IndexOf(breed);
                // The flattened list runs across groups. With breeds A and B in one group and C in
                // the next, B's next breed is C, and only A has no previous.
                if (index > 0)
                {
                    breedResult.PreviousBreedID = breeds[index - 1].BreedID;
                    breedResult.PreviousBreedName = breeds[index - 1].BreedName;
                }
                if (index < breeds.Count - 1)
                {
                    breedResult.NextBreedID = breeds[index + 1].BreedID;
                    breedResult.NextBreedName = breeds[index + 1].BreedName;
                }
                CurrentResultViewModel = breedResult;
            }
        }

        /// <summary>
        /// Moves to the previous or next breed; a breed screen with no neighbour there asks for 0.
        /// </summary>
        private void ChangeBreed(int breedID)
        {
            // An ID of 0, or of no loaded breed, finds nothing, and the current child stays.
            var breed = GetBreedList().FirstOrDefault(x => x.BreedID == breedID);
            if (breed != null)
                SelectBreed(breed);
        }

        /// <summary>
        /// The breeds of the list, without the specials and special classes.
        /// </summary>
        private List<BreedViewModel> GetBreedList()
        {
            // A BreedID above 0 drops the group specials items (-1) and the special classes
            // (negative class IDs).
            return BreedGroupList.SelectMany(x => x.BreedList).Where(x => x.BreedID > 0).ToList();
        }

        private void CloseCurrentResult()
        {
            // Must run while the child is still current: SaveChanges reads entries from it, and
            // once it is null the entry list is empty.
            SaveChanges(false);
            (CurrentResultViewModel as System.IDisposable)?.Dispose();
            CurrentResultViewModel = null;
            // An open comment is dropped without storing its text.
            CommentEntry = null;
        }

        private List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            switch (CurrentResultViewModel)
            {
                case BreedResultViewModel breed:
                    return breed.GetEntryViewModelList();
                case GroupResultPanelViewModel group:
                    return group.GetEntryViewModelList();
                case ShowResultPanelViewModel show:
                    return show.GetEntryViewModelList();
                case SpecialClassResultViewModel specialClass:
                    return specialClass.EntryResultList;
                default:
                    // With no child, no entries are saved, though a points recalculation can still
                    // be asked for.
                    return new List<CatalogueEntryViewModel>();
            }
        }

        /// <summary>
        /// Writes the changed results of the current child (its entries and a breed's gender
        /// sections) back, with the points worked out again when asked, which the screen then
        /// shows; and refreshes what is still to be judged.
        /// </summary>
        private void SaveChanges(bool calcPoints)
        {
            var entries = GetEntryViewModelList();
            var changedEntries = entries.Select(x => x.CatalogueEntryResultViewModel).Where(x => x.IsDirty).ToList();
            // Only a breed child has gender sections; any other child gives an empty list through
            // the null-coalescing fallback.
            var changedSections = (CurrentResultViewModel as BreedResultViewModel)?.BreedSectionResultList.SelectMany(x => x.GenderResultList).Where(x => x.IsDirty).ToList()
                ?? new List<GenderResultViewModel>();
            // With nothing changed and no recalculation asked for, nothing is written and the
            // error lists are not refreshed.
            if (!changedEntries.Any() && !changedSections.Any() && !calcPoints)
                return;

            // Entries are mapped with AutoMapper; sections are copied by hand and carry only their
            // keys and the four status IDs.
            LocalDomainModel.SaveResults(Mapper.Map<List<CatalogueEntryResultViewModel>, List<Dal.CatalogueEntryResult>>(changedEntries),
                changedSections.Select(x => new Dal.BreedGenderSectionResult
                {
                    EventID = x.EventID,
                    BreedID = x.BreedID,
                    BreedSectionID = x.BreedSectionID,
                    Gender = x.Gender,
                    WinnerEntryResultStatusID = x.WinnerEntryResultStatusID,
                    SecondEntryResultStatusID = x.SecondEntryResultStatusID,
                    CacibWinnerEntryResultStatusID = x.CacibWinnerEntryResultStatusID,
                    CacibSecondEntryResultStatusID = x.CacibSecondEntryResultStatusID
                }).ToList(), calcPoints);
            // Cleared only after SaveResults returns, so if it throws, the sections stay dirty and
            // the next save sends them again.
            changedSections.ForEach(x => x.IsDirty = false);

            // Every entry of the child, changed or not, is cleared. On a recalculation every one
            // takes its points from the stored export data.
            foreach (var entry in entries)
            {
                if (calcPoints)
                {
                    // First throws if an entry of the child is missing from
                    // EventExportData.EntryList.
                    var stored = LocalDomainModel.EventExportData.EntryList.First(x => x.EventEntryID == entry.EventEntryID);
                    entry.CatalogueEntryResultViewModel.GenderPoints = stored.GenderPoints;
                    entry.CatalogueEntryResultViewModel.BreedPoints = stored.BreedPoints;
                    entry.CatalogueEntryResultViewModel.GroupPoints = stored.GroupPoints;
                    entry.CatalogueEntryResultViewModel.ShowPoints = stored.ShowPoints;
                }
                entry.CatalogueEntryResultViewModel.IsDirty = false;
            }

            // Zip pairs groups and breeds by position, relying on GetBreedGroupList giving them in
            // the same order as the loaded list; items past the shorter list's end are left as
            // they were.
            foreach (var (group, saved) in BreedGroupList.Zip(LocalDomainModel.GetBreedGroupList()))
            {
                group.GroupErrors = saved.GroupErrors;
                group.IsComplete = saved.IsComplete;
                foreach (var (breed, savedBreed) in group.BreedList.Zip(saved.BreedList))
                    breed.BreedErrors = savedBreed.BreedErrors;
            }
        }

        /// <summary>
        /// Saves what changed first, as the print reads the saved results; an error is shown, and
        /// so is a print that did not go through.
        /// </summary>
        private void Print(Func<bool> print)
        {
            SaveChanges(false);
            try
            {
                // A false result leaves the warning shown until a later print succeeds and clears
                // it.
                if (print())
                {
                    WarningText = string.Empty;
                    ShowSuccessToast("Certificates sent to the printer.");
                }
                else
                {
                    WarningText = "The certificates did not print, please check the printer.";
                }
            }
            catch (Exception ex)
            {
                // Only errors from the print call are caught here, not errors from the save before
                // it.
                ShowMessageBox(ex.Message, "Error Printing", null);
            }
        }

        private void ShowComment(int eventEntryID)
        {
            // An ID not among the current child's entries leaves CommentEntry null, so
            // IsCommentOpen stays false and CommentText becomes null.
            CommentEntry = GetEntryViewModelList().FirstOrDefault(x => x.EventEntryID == eventEntryID);
            CommentText = CommentEntry?.CatalogueEntryResultViewModel.Comments;
        }
    }
}
