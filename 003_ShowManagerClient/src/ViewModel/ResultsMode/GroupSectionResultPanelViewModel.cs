/*
 * Drives the group-placing panel for one group and breed section. Users award group places to
 * entries one at a time, and each award or clear sends a SaveChangesMessage, rebuilds the winner
 * list, refreshes the class run-off view models and recomputes completeness. SetPlaceCommand gives
 * an entry the place after the current highest, and it stops once FillWinnerList has set
 * MaxPlacingsReached. ClearPlacingCommand resets every group place to zero. Completeness is split:
 * IsComplete comes from the placings held, and IsClassResultComplete comes from the run-offs,
 * which is also re-evaluated whenever a GroupClassRunOffPlaceChangedMessage arrives.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Constants;
using ShowManager.Client.Messages;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class GroupSectionResultPanelViewModel : NotifyPropertyBaseClass
    {
        /// <summary>
        /// Every entry in this group section. All place lookups, highest-place calculations and
        /// completeness checks run over this list.
        /// </summary>
        public List<CatalogueEntryViewModel> EntryResultListForGroup { get; set; } = new List<CatalogueEntryViewModel>();

        public GroupSectionResultPanelViewModel(int groupID, int breedSectionID, string generalSpecialsType)
        {
            GroupID = groupID;
            BreedSectionID = breedSectionID;
            GeneralSpecialsType = generalSpecialsType;

            // Neuter sections get neuter-specific titles for the two certificate print actions,
            // and every other section ID shares the standard wording.
            if (breedSectionID == BreedSections.Neuter)
            {
                PrintBOBTitle = "View all Best Neuter of Breed Certificates PDF";
                PrintChallengeTitle = "View all Neuter Challenge Certificates PDF";
            }
            else
            {
                PrintBOBTitle = "View all Best of Breed Certificate PDF";
                PrintChallengeTitle = "View all Challenge Certificate PDF";
            }

            // Registers with the default messenger, so any run-off place change message
            // re-evaluates IsClassResultComplete for this panel.
            Messenger.Default.Register<GroupClassRunOffPlaceChangedMessage>(this, (r) =>
            {
                OnGroupClassRunOffPlaceChanged(r);
            });
        }

        /// <summary>
        /// Upper bound on group places. FillWinnerList sets MaxPlacingsReached once the highest
        /// candidate place reaches it, and CheckIsComplete uses it by default as the number of
        /// places that must be filled.
        /// </summary>
        public int MaxGroupPlacings { get; set; }

        private void OnGroupClassRunOffPlaceChanged(GroupClassRunOffPlaceChangedMessage r)
        {
            CheckIsRunOffComplete();
        }

        public string GeneralSpecialsType { get; set; }

        public int BreedSectionID { get; set; }

        public int GroupID { get; set; }

        public string GroupSectionDisplayName { get; set; }

        public bool FciShow { get; set; }

        public List<BreedViewModel> BreedGroupStatus { get; set; }

        public List<ClassResultStatus> ClassResultStatusList { get; set; }

        /// <summary>
        /// Per-class run-off view models. This must be set before placing, clearing or the run-off
        /// completeness check, since each of them enumerates it.
        /// </summary>
        public List<GroupSpecialsRunOffViewModel> SpecialsRunOffViewModelList { get; set; }

        ObservableCollection<CatalogueEntryViewModel> _winnerList;
        /// <summary>
        /// Created on first read, so FillWinnerList can add to it before any list is assigned. The
        /// setter raises no change notification.
        /// </summary>
        public ObservableCollection<CatalogueEntryViewModel> WinnerList
        {
            get
            {
                if (_winnerList == null)
                {
                    _winnerList = new ObservableCollection<CatalogueEntryViewModel>();
                }
                return _winnerList;
            }

            set
            {
                _winnerList = value;
            }
        }

        RelayCommand<string> _clearPlacingCommand;

        public RelayCommand<string> ClearPlacingCommand
        {
            get
            {
                if (_clearPlacingCommand == null)
                {
                    _clearPlacingCommand = new RelayCommand<string>(
                        x =>
                        {
                            ExecuteClearPlaceCommand(x);
                        },
                        x =>
                        {
                            return CanExecuteClearPlaceCommand(x);
                        });
                }
                return _clearPlacingCommand;
            }
        }

        void ExecuteClearPlaceCommand(string param)
        {
            // Every placed entry drops back to place 0 and loses both class-in-group flags, so the
            // next SetPlaceCommand starts again at place 1.
            EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 0).ToList().ForEach(x =>
            {
                x.CatalogueEntryResultViewModel.GroupPlaceNumber = 0;
                x.CatalogueEntryResultViewModel.ClassInGroup = false;
                x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
            });

            // Sends a save request for this group with CalcPoints set, before the local winner and
            // run-off lists are rebuilt.
            Messenger.Default.Send(new SaveChangesMessage(false)
            {
                GroupID = GroupID,
                CalcPoints = true
            });

            // This must be reset before SetWinnerList, because FillWinnerList only ever sets
            // MaxPlacingsReached to true and never back to false. Without this line, placing would
            // stay blocked after a clear.
            MaxPlacingsReached = false;
            SetWinnerList();
            // A null class ID refreshes every run-off, since the cleared places may have touched
            // any class.
            FillRunOffList(null);
        }

        bool CanExecuteClearPlaceCommand(string param)
        {
            // The command is enabled only while at least one entry holds a group place.
            return EntryResultListForGroup.Any(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 0);
        }

        RelayCommand<CatalogueEntryViewModel> _setPlaceCommand;

        public RelayCommand<CatalogueEntryViewModel> SetPlaceCommand
        {
            get
            {
                if (_setPlaceCommand == null)
                {
                    _setPlaceCommand = new RelayCommand<CatalogueEntryViewModel>(
                        x =>
                        {
                            ExecuteSetPlaceCommand(x);
                        },
                        x =>
                        {
                            return CanExecuteSetPlaceCommand(x);
                        });
                }
                return _setPlaceCommand;
            }
        }

        bool CanExecuteSetPlaceCommand(CatalogueEntryViewModel entry)
        {
            // An entry that already has a group result status or a group place cannot be placed
            // again; a null entry is allowed only while placings remain.
            if (entry != null && (entry.CatalogueEntryResultViewModel.GroupResultStatusID > 0 || entry.CatalogueEntryResultViewModel.GroupPlaceNumber > 0))
            {
                return false;
            }

            return !MaxPlacingsReached;
        }

        void ExecuteSetPlaceCommand(CatalogueEntryViewModel entry)
        {
            // A plain flag without change notification. FillWinnerList recomputes it from whether
            // any candidate holds first place.
            HasGroupPlace = true;

            // Places are handed out in sequence: if the highest existing place is 2, this entry
            // becomes 3, and with no places yet the maximum is 0 so the entry becomes 1. This
            // requires a non-null entry and a non-empty EntryResultListForGroup, since Max throws
            // on an empty sequence.
            var highestPlace = EntryResultListForGroup.Max(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber);
            entry.CatalogueEntryResultViewModel.GroupPlaceNumber = highestPlace + 1;

            var classRunOff = SpecialsRunOffViewModelList.Where(x => x.ClassID == entry.ClassID).FirstOrDefault();
            // First place always marks its entry as class-in-group, both manually and
            // automatically.
            if (entry.CatalogueEntryResultViewModel.GroupPlaceNumber == 1)
            {
                entry.CatalogueEntryResultViewModel.ClassInGroup = true;
                entry.CatalogueEntryResultViewModel.ClassInGroupAutomatic = true;
            }
            else
            {
                // For later places, the entry is flagged class-in-group only when its class has a
                // run-off whose winner is missing or was not set automatically. When the class has
                // no run-off, nothing is flagged.
                if (classRunOff != null)
                {
                    if (classRunOff.Winner == null || !classRunOff.Winner.CatalogueEntryResultViewModel.ClassInGroupAutomatic)
                    {
                        entry.CatalogueEntryResultViewModel.ClassInGroup = true;
                    }
                }
            }

            Messenger.Default.Send(new SaveChangesMessage(false)
            {
                GroupID = GroupID,
                CalcPoints = true
            });

            // Winners and completeness are rebuilt first, then only the placed entry's class
            // run-offs are refreshed.
            SetWinnerList();
            FillRunOffList(entry.ClassID);
        }

        RelayCommand<int> _showCommentCommand;

        public RelayCommand<int> ShowCommentCommand
        {
            get
            {
                if (_showCommentCommand == null)
                {
                    _showCommentCommand = new RelayCommand<int>(
                        x =>
                        {
                            // Forwards the integer parameter unchanged in a ShowCommentMessage. No
                            // CanExecute is supplied, so the command is always enabled.
                            Messenger.Default.Send(new ShowCommentMessage(x));
                        });
                }
                return _showCommentCommand;
            }
        }

        bool _isComplete;

        public bool IsComplete
        {
            get
            {
                return _isComplete;
            }

            set
            {
                _isComplete = value;
                base.RaisePropertyChanged(() => IsComplete);
            }
        }

        bool _isClassResultComplete;

        public bool IsClassResultComplete
        {
            get
            {
                return _isClassResultComplete;
            }

            set
            {
                _isClassResultComplete = value;
                RaisePropertyChanged(() => IsClassResultComplete);
            }
        }

        public string PrintBOBTitle { get; private set; }

        public string PrintChallengeTitle { get; private set; }

        RelayCommand<string> _printCertificateViewModelCommand;

        public RelayCommand<string> PrintCertificateViewModelCommand
        {
            get
            {
                if (_printCertificateViewModelCommand == null)
                {
                    _printCertificateViewModelCommand = new RelayCommand<string>(
                        x =>
                        {
                            ExecuteViewModelCommand(x);
                        });
                }

                return _printCertificateViewModelCommand;
            }
        }

        public bool HasGroupPlace { get; set; }

        public bool MaxPlacingsReached { get; set; }

        void ExecuteViewModelCommand(string param)
        {
            // Print requests carry the group, the breed section and the command parameter, and the
            // receiver of PrintCertificatesMessage acts on them.
            Messenger.Default.Send(new PrintCertificatesMessage(GroupID, BreedSectionID, param));
        }

        /// <summary>
        /// Load-time entry point. It fills WinnerList without clearing it first and without
        /// recomputing IsComplete.
        /// </summary>
        public void SetWinnersForLoad()
        {
            FillWinnerList();
        }

        public void FillWinnerList()
        {
            // Candidates are challenge-eligible entries that either won their breed (breed place
            // 1) or already have a group result status.
            var entryResultList = EntryResultListForGroup.Where(er => er.EligibleForChallenge && (er.CatalogueEntryResultViewModel.BreedPlaceNumber == 1 || er.CatalogueEntryResultViewModel.GroupResultStatusID > 0)).ToList();
            var entryResult = entryResultList.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 1).FirstOrDefault();
            var entryResultSecond = entryResultList.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 2).FirstOrDefault();

            HasGroupPlace = entryResult != null;

            //this is an issue that has occured several times now. THere is always meant to be a winner and second. Sometime the second placnig goes missing.
            //this is a bit of a hack to find the missing entry and add it to display the placings
            if (entryResult != null && entryResultSecond == null && GeneralSpecialsType == "Standard")
            {
                // In the Standard specials type, when first place exists but no candidate holds
                // second, the winner's breed runner-up (breed place 2) is added. It is skipped if
                // an entry with the same EventEntryID is already a candidate.
                var breedRunnerUp = EntryResultListForGroup.Where(x => x.BreedID == entryResult.BreedID && x.CatalogueEntryResultViewModel.BreedPlaceNumber == 2).FirstOrDefault();
                if (breedRunnerUp != null)
                {
                    //only add if winner is not displayed
                    if (!entryResultList.Any(x => x.EventEntryID == breedRunnerUp.EventEntryID))
                    {
                        entryResultList.Add(breedRunnerUp);
                    }
                }
            }

            //maxgroup placings can be higher than the number of placings that are set in group.
            //Scottish terriers is a good example. sometimes you can have 7 differnet breeds and max group placngs is 4
            //........however maxgroup placings is set to 4. This can be used to bump up the placings so tha maxPlacingReached
            //gets set correctly and you cant set more placings
            if (entryResultList.Any())
            {
                // For example, with MaxGroupPlacings 4 and a highest candidate place of 4, further
                // placing is blocked. The flag is never cleared here; only
                // ExecuteClearPlaceCommand resets it.
                if (entryResultList.Max(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber) >= MaxGroupPlacings)
                {
                    MaxPlacingsReached = true;
                }
            }

            // Placed candidates come first in place order, followed by unplaced ones ordered by
            // breed name. Union also drops any duplicates between the two parts.
            entryResultList = entryResultList.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 0).ToList().OrderBy(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber).ToList()
                                  .Union(entryResultList.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 0).ToList().OrderBy(x => x.BreedName)).ToList();
            // Appends to the existing collection, so callers must clear WinnerList beforehand, as
            // SetWinnerList does, or entries appear twice.
            entryResultList.ForEach(x => WinnerList.Add(x));
        }

        public void SetWinnerList()
        {
            // Clear first because FillWinnerList only appends.
            WinnerList.Clear();
            FillWinnerList();
            CheckIsComplete();
        }

        public void FillRunOffList(int? classID)
        {
            // A class ID limits the refresh to that class's run-offs, while null refreshes them
            // all. Either way, IsClassResultComplete is recomputed afterwards.
            if (classID != null)
            {
                SpecialsRunOffViewModelList.Where(x => x.ClassID == classID).ToList()
                    .ForEach(runOffVM =>
                    {
                        runOffVM.SetWinnerForResult();
                    });
            }
            else
            {
                SpecialsRunOffViewModelList
                    .ForEach(runOffVM =>
                    {
                        runOffVM.SetWinnerForResult();
                    });
            }
            CheckIsRunOffComplete();
        }

        public void CheckIsRunOffComplete()
        {
            // True when every run-off reports complete, and also when the list is empty.
            IsClassResultComplete = !SpecialsRunOffViewModelList.Any(x => x.IsComplete == false);
        }

        public void CheckIsComplete()
        {
            // Entries still in contention are those that are challenge-eligible and have an entry
            // result status of 0.
            var entriesInRun = EntryResultListForGroup.Where(x => x.EligibleForChallenge && x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).ToList();
            // With no entries in contention there is nothing to place, so the section counts as
            // complete.
            if (entriesInRun.Count == 0)
            {
                IsComplete = true;
                return;
            }
            // A single entry in contention is complete once it holds first place. Otherwise it
            // falls through to the general check.
            if (entriesInRun.Count == 1)
            {
                if (entriesInRun.Any(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 1))
                {
                    IsComplete = true;
                    return;
                }
            }

            // Sets the number of places that must be filled. It is MaxGroupPlacings by default and
            // for Alternative neuter sections. Other Alternative sections use the count in
            // contention capped at 4, so 6 entries need 4 places and 3 entries need 3.
            var placings = MaxGroupPlacings;
            if (GeneralSpecialsType == "Alternative")
            {
                if (BreedSectionID == BreedSections.Neuter)
                {
                    placings = MaxGroupPlacings; //2nd3rd4th. Dont know max
                }
                else
                {
                    placings = entriesInRun.Count;
                    if (placings > 4)
                    {
                        placings = 4;
                    }
                }
            }

            // Complete only if each place from 1 to placings is held by an entry in contention.
            // For example, with placings 3 and only places 1 and 3 held, place 2 is missing and
            // IsComplete ends false. With placings 0, it stays true.
            IsComplete = true;
            for (int i = 1; i < placings + 1; i++)
            {
                if (!entriesInRun.Any(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == i))
                {
                    IsComplete = false;
                }
            }
        }
    }
}
