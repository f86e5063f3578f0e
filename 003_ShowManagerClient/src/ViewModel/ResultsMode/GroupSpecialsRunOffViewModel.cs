/*
 * Tracks one breed class's group run-off, where at most one of the class winners in
 * BreedClassWinners is chosen as the class-in-group winner. The Winner setter clears the
 * ClassInGroup flags on all candidates, flags the chosen entry, and broadcasts a run-off-changed
 * message and an unsaved-changes message. SetWinnerForLoad restores the winner from stored flags
 * quietly, while SetWinnerForResult goes through the setter. BreedClassWinners must be filled
 * before these or FillWinnerList are called. A status-change save message triggers a refresh of
 * IsComplete.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class GroupSpecialsRunOffViewModel : NotifyPropertyBaseClass
    {
        private CatalogueEntryViewModel _winner;
        private ObservableCollection<CatalogueEntryViewModel> _winnerList;

        public List<CatalogueEntryViewModel> BreedClassWinners { get; set; } = new List<CatalogueEntryViewModel>();

        public GroupSpecialsRunOffViewModel(int breedSectionID, int classID, int groupID)
        {
            this.BreedSectionID = breedSectionID;
            this.ClassID = classID;
            this.GroupID = groupID;

            // Recomputes IsComplete after any saved status change, since candidate statuses feed
            // that property.
            Messenger.Default.Register<SaveChangesMessageFromStatusChange>(this, (r) => this.OnSaveChangesMessageFromStatusChange(r));
        }

        private void OnSaveChangesMessageFromStatusChange(SaveChangesMessageFromStatusChange r)
        {
            RaisePropertyChanged(() => this.IsComplete);
        }

        public int BreedSectionID { get; set; }
        public int ClassID { get; set; }
        public int GroupID { get; }

        public int SequenceOrder { get; set; }

        public string ClassName { get; set; }

        public string ClassSpecialsName { get; set; }

        public bool ExcludeFromSpecials { get; set; }

        public CatalogueEntryViewModel Winner
        {
            get { return _winner; }
            set
            {
                // The automatic flag is read from the incoming entry before the loop below runs,
                // because re-selecting the current winner would otherwise have its
                // ClassInGroupAutomatic reset to false by that loop.
                bool automatic = false;
                if (value != null && value.CatalogueEntryResultViewModel.ClassInGroupAutomatic == true)
                {
                    automatic = true;
                }

                // Clearing every flagged entry first keeps at most one candidate marked
                // ClassInGroup, even if stored data had several.
                BreedClassWinners.Where(x => x.CatalogueEntryResultViewModel.ClassInGroup == true).ToList().ForEach(x =>
                {
                    x.CatalogueEntryResultViewModel.ClassInGroup = false;
                    x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                });
                _winner = value;
                if (_winner != null) { _winner.CatalogueEntryResultViewModel.ClassInGroup = true; _winner.CatalogueEntryResultViewModel.ClassInGroupAutomatic = automatic; }
                
                RaisePropertyChanged(() => this.Winner);
                RaisePropertyChanged(() => this.IsAutomatic);
                // Both messages carry GroupID so listeners can refresh placings and mark the group
                // as having unsaved changes.
                Messenger.Default.Send(new GroupClassRunOffPlaceChangedMessage(this.BreedSectionID, this.GroupID));
                Messenger.Default.Send(new SaveChangesMessage(false) { GroupID = this.GroupID });
            }
        }

        public ObservableCollection<CatalogueEntryViewModel> WinnerList
        {
            get
            {
                if (_winnerList == null) { _winnerList = new ObservableCollection<CatalogueEntryViewModel>(); }
                return _winnerList;
            }

            set
            {
                _winnerList = value;
            }
        }

        public void FillWinnerList()
        {
            WinnerList.Clear();
            // Sorting by a bool descending puts the flagged winner first; for flags [false, true,
            // false] the winner moves to the top and the other two keep their order, since
            // OrderByDescending is stable.
            BreedClassWinners.OrderByDescending(x => x.CatalogueEntryResultViewModel.ClassInGroup).ToList().ForEach(x => { WinnerList.Add(x); });
            RaisePropertyChanged(() => this.IsComplete);
        }


        public bool IsComplete
        {
            get
            {
                // A chosen winner, or an empty candidate list, counts as complete; otherwise any
                // candidate with status 0 makes the run-off incomplete.
                if (Winner != null)
                { return true; }

                if (!BreedClassWinners.Any())
                { return true; }

                if (BreedClassWinners.Any(x => x.CatalogueEntryResultViewModel.GroupClassResultStatusID == 0))
                { return false; }

                return true;
            }
        }

        public bool IsAutomatic
        {
            get
            {
                if (Winner == null)
                { return false; }

                return Winner.CatalogueEntryResultViewModel.ClassInGroupAutomatic;
            }
        }
        public void SetWinnerForResult()
        {
            this.Winner = this.BreedClassWinners.Where(x => x.CatalogueEntryResultViewModel.ClassInGroup == true).FirstOrDefault();
            this.FillWinnerList();
        }
        public void SetWinnerForLoad()
        {
            // Sets the field directly, skipping the setter, so no flags are rewritten, no change
            // notifications are raised and no save message is sent while loading.
            this._winner = this.BreedClassWinners.Where(x => x.CatalogueEntryResultViewModel.ClassInGroup == true).FirstOrDefault();
            this.FillWinnerList();
        }

        private RelayCommand _clearPlacingCommand;
        public RelayCommand ClearRunOffPlacingCommand
        {
            get
            {
                if (_clearPlacingCommand == null)
                {
                    // Clearing goes through the setter, so flags are reset and save messages sent;
                    // it is enabled only while a winner exists.
                    _clearPlacingCommand = new RelayCommand(
                        () => { this.Winner = null; FillWinnerList(); },
                        () => { return this.Winner != null; });
                }

                return _clearPlacingCommand;
            }
        }

        private RelayCommand<CatalogueEntryViewModel> _setWinnerCommand;
        public RelayCommand<CatalogueEntryViewModel> SetWinnerCommand
        {
            get
            {
                if (_setWinnerCommand == null)
                {
                    _setWinnerCommand = new RelayCommand<CatalogueEntryViewModel>(
                        (e) => { this.Winner = e; FillWinnerList(); },
                        (e) => { if (e == null || e.CatalogueEntryResultViewModel.GroupClassResultStatusID <= 0) { return this.Winner == null; } else { return false; } });
                }

                return _setWinnerCommand;
            }
        }
    }
}
