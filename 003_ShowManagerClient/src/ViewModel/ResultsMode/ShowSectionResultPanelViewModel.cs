/*
 * Drives the general specials placing for one breed section. The user awards show places 1, 2 and
 * so on to entries in the section's list. Each award or clear updates the entries' class-in-show
 * flags, requests a save with points recalculation, rebuilds WinnerList and refreshes the
 * per-class run-off view models. IsComplete tracks whether the required placings exist, and
 * IsClassResultComplete tracks whether every class run-off is settled; the second is also
 * rechecked whenever a run-off place changed message arrives. SpecialsRunOffViewModelList has no
 * default, so it must be assigned before either command or FillRunOffList runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Constants;
using ShowManager.Client.Messages;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class ShowSectionResultPanelViewModel : NotifyPropertyBaseClass
    {
        #region declarations

        private ObservableCollection<CatalogueEntryViewModel> _winnerList;
        private RelayCommand<string> _clearPlacingCommand;
        private RelayCommand<CatalogueEntryViewModel> _setPlaceCommand;
        private bool _isComplete;
        private bool _isClassResultComplete;

        #endregion

        #region ctor

        /// <summary>
        /// An "Alternative" specials type allows four show placings instead of the default two. The
        /// registration refreshes run-off completion when a run-off winner changes; the handler
        /// does not filter on the message's breed section, so changes in any section trigger it.
        /// </summary>
        public ShowSectionResultPanelViewModel(int breedSectionID, string generalSpecialsType)
        {
            BreedSectionID = breedSectionID;
            GeneralSpecialsType = generalSpecialsType;

            if (GeneralSpecialsType == "Alternative")
            {
                MaxShowPlacings = 4;
            }

            Messenger.Default.Register<ShowClassRunOffPlaceChangedMessage>(this,
                r => { OnShowClassRunOffPlaceChanged(r); });
        }

        #endregion

        #region properties

        /// <summary>
        /// Compared in FillWinnerList against the highest place awarded so far.
        /// </summary>
        public int MaxShowPlacings { get; set; } = 2;

        /// <summary>
        /// Set true only by FillWinnerList and cleared only by the clear command. While it is true,
        /// SetPlaceCommand is disabled.
        /// </summary>
        public bool MaxPlacingsReached { get; set; }

        private void OnShowClassRunOffPlaceChanged(ShowClassRunOffPlaceChangedMessage r)
        {
            CheckIsRunOffComplete();
        }

        public List<CatalogueEntryViewModel> EntryResultListForGroup { get; set; } = new List<CatalogueEntryViewModel>();
        public string GeneralSpecialsType { get; set; }
        public int EventTypeID { get; set; }
        public int BreedSectionID { get; set; }
        public string ShowSectionDisplayName { get; set; }
        /// <summary>
        /// True once FillWinnerList finds a place-1 entry, or as soon as a place is awarded through
        /// SetPlaceCommand.
        /// </summary>
        public bool HasShowPlace { get; private set; }

        public bool IsAlternateGS => GeneralSpecialsType == "Alternative";

        /// <summary>
        /// The parent panel reads this list to collect the groups whose IsComplete is false.
        /// </summary>
        public List<BreedGroupViewModel> GroupShowStatus { get; set; }

        public List<ClassResultStatus> ClassResultStatusList { get; set; }

        /// <summary>
        /// One run-off per class, matched to entries by ClassID.
        /// </summary>
        public List<ShowSpecialsRunOffViewModel> SpecialsRunOffViewModelList { get; set; }


        /// <summary>
        /// the catalogue entry for the group winner
        /// </summary>
        public ObservableCollection<CatalogueEntryViewModel> WinnerList
        {
            // Created on first read so the view can bind before any fill; the setter replaces the
            // collection without a change notification.
            get
            {
                if (_winnerList == null)
                {
                    _winnerList = new ObservableCollection<CatalogueEntryViewModel>();
                }

                return _winnerList;
            }
            set => _winnerList = value;

        }

        #endregion

        #region commands

        /// <summary>
        /// used to clear the show placings for the proceeding
        /// </summary>
        
        public RelayCommand<string> ClearPlacingCommand
        {
            get
            {
                if (_clearPlacingCommand == null)
                {
                    _clearPlacingCommand = new RelayCommand<string>(x => { ExecuteClearPlaceCommand(x); },
                        x => CanExecuteClearPlaceCommand(x));
                }

                return _clearPlacingCommand;
            }
        }

        /// <summary>
        /// Removes every awarded show place and its class-in-show flags, then saves with points
        /// recalculation and lifts the placings limit. It then rebuilds the winner list and
        /// refreshes every class run-off (null classID), because places in any class may have been
        /// cleared.
        /// </summary>
        private void ExecuteClearPlaceCommand(string param)
        {
            EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber > 0)
                .ToList()
                .ForEach(x =>
                {
                    x.CatalogueEntryResultViewModel.ShowPlaceNumber = 0;
                    x.CatalogueEntryResultViewModel.ClassInShow = false;
                    x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false;
                });
            Messenger.Default.Send(new SaveChangesMessage(false) { CalcPoints = true });
            MaxPlacingsReached = false;
            SetWinnerList();
            FillRunOffList(null);
        }

        /// <summary>
        /// Enabled only while at least one entry holds a show place.
        /// </summary>
        private bool CanExecuteClearPlaceCommand(string param)
        {
            return EntryResultListForGroup.Any(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber > 0);
        }

        /// <summary>
        /// used to select the proceeding for the relavent placing
        /// </summary>
        
        public RelayCommand<CatalogueEntryViewModel> SetPlaceCommand
        {
            get
            {
                if (_setPlaceCommand == null)
                {
                    _setPlaceCommand = new RelayCommand<CatalogueEntryViewModel>(x => { ExecuteSetPlaceCommand(x); },
                        x => CanExecuteSetPlaceCommand(x));
                }

                return _setPlaceCommand;
            }
        }

        private bool CanExecuteSetPlaceCommand(CatalogueEntryViewModel entry)
        {
            // Entries that already have a show result status or a show place cannot take a placing.
            if (entry != null && (entry.CatalogueEntryResultViewModel.ShowResultStatusID > 0 || entry.CatalogueEntryResultViewModel.ShowPlaceNumber > 0))
            {
                return false;
            }
            // can't set if max placings reached
            return !MaxPlacingsReached;
        }


        /// <summary>
        /// Awards the next free place, then moves the class-in-show flag as needed. It saves,
        /// rebuilds WinnerList (which can set MaxPlacingsReached) and refreshes only this entry's
        /// class run-off.
        /// </summary>
        private void ExecuteSetPlaceCommand(CatalogueEntryViewModel entry)
        {
            HasShowPlace = true;

            // The list must be non-empty, because Max over an empty int sequence throws. For
            // example, places {0, 1, 0} give 1, so the chosen entry becomes place 2.
            int maxPlacing = EntryResultListForGroup.Max(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber);

            entry.CatalogueEntryResultViewModel.ShowPlaceNumber = maxPlacing + 1;

            var runOffVM = SpecialsRunOffViewModelList.Where(x => x.ClassID == entry.ClassID).FirstOrDefault();

            // First place automatically becomes its class's class-in-show. The run-off winner is
            // set to the run-off entry with the same EventEntryID; if none matches, null is
            // assigned, which clears that run-off's winner.
            if (entry.CatalogueEntryResultViewModel.ShowPlaceNumber == 1)
            {
                entry.CatalogueEntryResultViewModel.ClassInShow = true;
                entry.CatalogueEntryResultViewModel.ClassInShowAutomatic = true;
                if (runOffVM != null)
                {
                    var winner = runOffVM.WinnerList.Where(x => x.EventEntryID == entry.EventEntryID).FirstOrDefault();
                    runOffVM.Winner = winner;
                }
            }
            else
            {
                // A lower place only takes class-in-show (not automatic) when its class run-off
                // has no winner yet, so an existing class winner is never displaced.
                if (runOffVM != null && runOffVM.Winner == null)
                {
                    entry.CatalogueEntryResultViewModel.ClassInShow = true;
                }
            }

            Messenger.Default.Send(new SaveChangesMessage(false) { CalcPoints = true });
            SetWinnerList();
            // reset the run off winner list
            FillRunOffList(entry.ClassID);
        }
        public bool IsComplete
        {
            get => _isComplete;

            set
            {
                _isComplete = value;
                RaisePropertyChanged(() => IsComplete);
            }
        }

        /// <summary>
        /// Recomputed by CheckIsRunOffComplete.
        /// </summary>
        public bool IsClassResultComplete
        {
            get => _isClassResultComplete;

            set
            {
                _isClassResultComplete = value;
                RaisePropertyChanged(() => IsClassResultComplete);
            }
        }

        public RelayCommand<string> PrintCertificateViewModelCommand
        {
            get
            {
                if (_printCertificateViewModelCommand == null)
                {
                    _printCertificateViewModelCommand = new RelayCommand<string>(x =>
                    {
                        ExecuteViewModelCommand(x);
                    });
                }

                return _printCertificateViewModelCommand;
            }
        }

        private RelayCommand<string> _printCertificateViewModelCommand;

        /// <summary>
        /// The command parameter is passed through unchanged, together with the general specials
        /// group type and this section.
        /// </summary>
        private void ExecuteViewModelCommand(string param)
        {
            Messenger.Default.Send(new PrintCertificatesMessage(GroupTypes.GeneralSpecials, BreedSectionID, param));
        }
        /// <summary>
        /// FillWinnerList only appends, so this must run against an empty WinnerList; it also skips
        /// the completeness check that SetWinnerList performs.
        /// </summary>
        public void SetWinnersForLoad()
        {
            FillWinnerList();
        }

        /// <summary>
        /// Candidates are eligible entries that either won their group or have a show result
        /// status. The method appends them to WinnerList: placed entries by place number, then
        /// unplaced entries by group number.
        /// </summary>
        public void FillWinnerList()
        {
            var list = EntryResultListForGroup
                .Where(er => er.EligibleForChallenge && (er.CatalogueEntryResultViewModel.GroupPlaceNumber == 1 ||
                             er.CatalogueEntryResultViewModel.ShowResultStatusID > 0)).ToList();

            var winner = list.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 1).FirstOrDefault();
            var second = list.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 2).FirstOrDefault();

            HasShowPlace = winner != null;

            // For example, in a Standard section where a group 3 entry holds place 1 and nobody
            // holds place 2, group 3's second-placed entry joins the candidates so it can be
            // picked for place 2.
            if (winner != null && second == null && GeneralSpecialsType == "Standard")
            {
                // include the second place group placing, if it exists
                var secondToWinner = EntryResultListForGroup.Where(x => x.GroupNumber == winner.GroupNumber && x.CatalogueEntryResultViewModel.GroupPlaceNumber == 2).FirstOrDefault();
                if (secondToWinner != null)
                {
                    if (!list.Any(x => x.EventEntryID == secondToWinner.EventEntryID))
                    {
                        list.Add(secondToWinner);
                    }
                }
            }

            if (list.Any())
            {
                // With the default limit of 2, places 1 and 2 give a maximum of 2 >= 2, so the
                // limit is reached. This method never resets the flag to false.
                if (list.Max(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber) >= MaxShowPlacings)
                {
                    MaxPlacingsReached = true;
                }
            }

            var placed = (from res in list where res.CatalogueEntryResultViewModel.ShowPlaceNumber > 0 orderby res.CatalogueEntryResultViewModel.ShowPlaceNumber select res).ToList();
            var unplaced = (from res in list where res.CatalogueEntryResultViewModel.ShowPlaceNumber == 0 orderby res.GroupNumber select res).ToList();
            // The two parts cannot overlap. Entries with a negative show place fall into neither
            // part and are dropped.
            list = placed.Union(unplaced).ToList();

            list.ForEach(x =>
            {
                WinnerList.Add(x);
            });
        }

        /// <summary>
        /// The list is cleared first because FillWinnerList only appends; the completeness check
        /// runs on the rebuilt placings.
        /// </summary>
        public void SetWinnerList()
        {
            WinnerList.Clear();
            FillWinnerList();
            CheckIsComplete();
        }

        /// <summary>
        /// A classID refreshes only that class's run-offs, and null refreshes them all. Each
        /// refresh goes through the run-off Winner setter, which sends its own save and
        /// place-changed messages.
        /// </summary>
        public void FillRunOffList(int? classID)
        {
            if (classID != null)
            {
                SpecialsRunOffViewModelList.Where(x => x.ClassID == classID.Value).ToList().ForEach(runOffVM =>
                {
                    runOffVM.SetWinnerForResult();
                });
            }
            else
            {
                SpecialsRunOffViewModelList.ForEach(runOffVM =>
                {
                    runOffVM.SetWinnerForResult();
                });
            }
            // set is complete for whether/all classes have a winner

            CheckIsRunOffComplete();
        }
        public void CheckIsRunOffComplete()
        {
            // An empty run-off list counts as complete.
            IsClassResultComplete = !SpecialsRunOffViewModelList.Any(x => x.IsComplete == false);
        }

        /// <summary>
        /// determine if results complete -the entry with placings plus if a second nominated and a winner is set
        /// then the second must also be set -only checks for eligible or checked for show
        /// </summary> 
        public void CheckIsComplete()
        {
            // Only eligible entries with no entry result status take part in the run.
            var entriesInRun = EntryResultListForGroup.Where(x => x.EligibleForChallenge && x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).ToList();

            // if group wasn't challenged then complete
            if (entriesInRun.Count == 0)
            {
                IsComplete = true;
                return;
            }

            // if only one entry and they are a winner then complete
            if (entriesInRun.Count == 1)
            {
                // A single entry without place 1 falls through to the full check. That check then
                // fails, because one entry cannot hold both place 1 and place 2.
                if (entriesInRun.Any(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 1))
                {
                    IsComplete = true;
                    return;
                }
            }

            // For example, an Alternative section for neuters needs only place 1; every other
            // section needs both place 1 and place 2 among the entries in the run.
            int placingsCount = 2;
            // check if alternate agility secondary-requires 1 because 2 not possible
            if (GeneralSpecialsType == "Alternative")
            {
                if (BreedSectionID == BreedSections.Neuter)
                {
                    placingsCount = 1;
                }
            }

            IsComplete = true;

            // Each required place number from 1 to placingsCount must be held by some entry in the
            // run. With places {1} and placingsCount 2, place 2 is missing, so the result is
            // false.
            for (int i = 1; i < placingsCount + 1; i++)
            {
                if (!entriesInRun.Any(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == i))
                {
                    IsComplete = false;
                }
            }
        }

        #endregion
    }
}
