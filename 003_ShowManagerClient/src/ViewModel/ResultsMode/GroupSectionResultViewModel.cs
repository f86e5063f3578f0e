/*
 * Holds the Best in Group placings, first to fourth, for one group and breed section, and keeps
 * them in step with the group's catalogue entries. The Winner, Second, Third and Fourth setters
 * write each place into the entries' GroupPlaceNumber and ClassInGroup flags. Each choice clears
 * lower places that no longer fit, rebuilds and may auto-fill the candidate list for the next
 * place, refreshes the run-off results and sends a SaveChangesMessage. Candidates are breed
 * winners eligible for challenge. For second, the winner's breed runner-up is added only when the
 * type is "Standard"; third and fourth candidates exist only when it is "Alternative".
 * SetWinnersForLoad restores stored placings without running the setters, and CheckIsComplete and
 * CheckIsRunOffComplete report whether enough places are set.
 */
using AutoMapper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Constants;
using ShowManager.Client.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class GroupSectionResultViewModel : NotifyPropertyBaseClass
    {
        private ObservableCollection<CatalogueEntryViewModel> _winnerList;
        /// <summary>
        /// All entries of the group; each entry's GroupPlaceNumber (0 when unplaced) is the stored
        /// placing that the _winner to _fourth fields mirror.
        /// </summary>
        public List<CatalogueEntryViewModel> EntryResultListForGroup { get; set; } = new List<CatalogueEntryViewModel>();
        private ObservableCollection<CatalogueEntryViewModel> _secondList;
        private ObservableCollection<CatalogueEntryViewModel> _thirdList;
        private ObservableCollection<CatalogueEntryViewModel> _fourthList;
        /// <summary>
        /// Selected entries for places 1 to 4; changed through the properties so placings are
        /// rewritten, or directly by SetWinnersForLoad so they are not.
        /// </summary>
        private CatalogueEntryViewModel _winner;
        private CatalogueEntryViewModel _second;
        private CatalogueEntryViewModel _third;
        private CatalogueEntryViewModel _fourth;
        private RelayCommand<string> _clearPlacingCommand;
        private bool _isComplete;
        private bool _isClassResultComplete;
        private string _bobCertName;
        private string _challCertName;
        private RelayCommand<string> _printCertificateViewModelCommand;

        /// <summary>
        /// Titles and certificate names depend on generalSpecialsType and on whether the section is
        /// the neuter section.
        /// </summary>
        public GroupSectionResultViewModel(int groupID, int breedSectionID, string generalSpecialsType)
        {
            GroupID = groupID;
            BreedSectionID = breedSectionID;
            GeneralSpecialsType = generalSpecialsType;
            if (GeneralSpecialsType == "Alternative")
            {
                // Interpolation writes a null or empty GroupSectionDisplayName as empty text, and
                // Trim then drops the leading space, giving "Best in Group 1st".
                BIG1Title = $"{GroupSectionDisplayName} Best in Group 1st".Trim();
                BIG2Title = "Best in Group 2nd";
            }
            else
            {
                BIG1Title = $"{GroupSectionDisplayName} Best in Group".Trim();
                BIG2Title = "R/Up";
            }

            BIG3Title = "Best in Group 3rd";
            BIG4Title = "Best in Group 4th";

            if (breedSectionID == BreedSections.Neuter)
            {
                PrintBOBTitle = "View all Best Neuter of Breed Certificates PDF";
                PrintChallengeTitle = "View all Neuter Challenge Certificates PDF";
                _bobCertName = "NeuterBestOfBreedCertificates";
                _challCertName = "NeuterChallengeCertificates";
            }
            else
            {
                PrintBOBTitle = "View all Best of Breed Certificate PDF";
                PrintChallengeTitle = "View all Challenge Certificate PDF";
                _bobCertName = "BestOfBreedCertificates";
                _challCertName = "ChallengeCertificates";
            }

            // Each run-off place change re-evaluates IsClassResultComplete from
            // SpecialsRunOffViewModelList.
            Messenger.Default.Register<GroupClassRunOffPlaceChangedMessage>(this, r =>
            {
                OnGroupClassRunOffPlaceChanged(r);
            });
        }

        private void OnGroupClassRunOffPlaceChanged(GroupClassRunOffPlaceChangedMessage r)
        {
            CheckIsRunOffComplete();
        }

        public string BIG1Title { get; set; }
        public string BIG2Title { get; set; }
        public string BIG3Title { get; set; }
        public string BIG4Title { get; set; }
        public string GeneralSpecialsType { get; set; }
        public int EventTypeID { get; set; }
        public int BreedSectionID { get; set; }
        public int GroupID { get; set; }
        public string GroupSectionDisplayName { get; set; }
        /// <summary>
        /// Compares the same literal as the constructor, so every type other than "Alternative",
        /// "Standard" included, counts as not alternate.
        /// </summary>
        public bool IsAlternateGS => GeneralSpecialsType == "Alternative"; 
        public List<BreedViewModel>BreedGroupStatus { get; set; }
        public List<GroupSpecialsRunOffViewModel> SpecialsRunOffViewModelList { get; set; }
        /// <summary>
        /// Each candidate list is created empty on first read, so bindings and the Fill methods
        /// never meet null; setting null makes the next read create a fresh list.
        /// </summary>
        public ObservableCollection<CatalogueEntryViewModel> WinnerList
        {
            get => _winnerList ?? (_winnerList = new ObservableCollection<CatalogueEntryViewModel>());
            set => _winnerList = value;
        }

        public ObservableCollection<CatalogueEntryViewModel> SecondList
        {
            get => _secondList ?? (_secondList = new ObservableCollection<CatalogueEntryViewModel>());
            set => _secondList = value;
        }

        public ObservableCollection<CatalogueEntryViewModel> ThirdList
        {
            get => _thirdList ?? (_thirdList = new ObservableCollection<CatalogueEntryViewModel>());
            set => _thirdList = value;
        }

        public ObservableCollection<CatalogueEntryViewModel> FourthList
        {
            get => _fourthList ?? (_fourthList = new ObservableCollection<CatalogueEntryViewModel>());
            set => _fourthList = value;
        }

        /// <summary>
        /// Setting null zeroes every GroupPlaceNumber but leaves the Second, Third and Fourth
        /// properties as they are; only a change to a different non-null winner clears Second,
        /// whose setter then clears Third and Fourth in turn.
        /// </summary>
        public CatalogueEntryViewModel Winner
        {
            get => _winner;
            set
            {
                var changed = _winner != value;
                _winner = value;
                // Setting a different winner resets every group placing, because places 2 to 4
                // depend on who won; re-applying the same winner keeps the stored placings.
                if (changed || _winner == null)
                    EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 0).ToList()
                        .ForEach(x =>
                        {
                            x.CatalogueEntryResultViewModel.GroupPlaceNumber = 0;
                            x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                        });
                if (_winner != null)
                {
                    // Keeps one ClassInGroup flag per class: any entry of the winner's class that
                    // holds the flag loses it before the winner takes it.
                    EntryResultListForGroup.Where(x=>x.ClassID == _winner.ClassID && x.CatalogueEntryResultViewModel.ClassInGroup).ToList().ForEach(x =>
                    {
                        x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                    });
                    _winner.CatalogueEntryResultViewModel.GroupPlaceNumber = 1;
                    _winner.CatalogueEntryResultViewModel.ClassInGroup = _winner.CatalogueEntryResultViewModel.ClassInGroupAutomatic = true;
                    // Only on a real change; re-applying the same winner keeps the current Second.
                    if (Second != null && changed)
                    {
                        Second = null;
                    }
                }
                RaisePropertyChanged(()=> Winner);
                // Runs after place 1 is stored, because SetSecondList reads Winner to build
                // candidates and may auto-pick a second.
                SetSecondList();
                FillRunOffList();
                // First and second places send CalcPoints = true; third and fourth save without
                // it.
                Messenger.Default.Send(new SaveChangesMessage(false) { GroupID = GroupID, CalcPoints = true });
            }
        }

        /// <summary>
        /// A non-null value needs Winner to be set already, since _winner.ClassID is read.
        /// </summary>
        public CatalogueEntryViewModel Second
        {
            get => _second;
            set
            {
                var changed = _second != value;
                _second = value;
                // Clears only places 2 to 4, so the winner's place 1 is kept; re-applying the same
                // second keeps places 3 and 4.
                if (changed || _second == null)
                    EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 1).ToList()
                        .ForEach(x =>
                        {
                            x.CatalogueEntryResultViewModel.GroupPlaceNumber = 0;
                            x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                        });
                if (_second != null)
                {
                    _second.CatalogueEntryResultViewModel.GroupPlaceNumber = 2;
                    // When the second shares the winner's class, the winner already holds that
                    // class's flag, so the second gets place 2 but no ClassInGroup; for example,
                    // winner and second both from one class leave only the winner flagged.
                    if (_second.ClassID != _winner.ClassID)
                    {
                        EntryResultListForGroup.Where(x => x.ClassID == _second.ClassID && x.CatalogueEntryResultViewModel.ClassInGroup).ToList()
                            .ForEach(x =>
                            {
                                x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                            });
                        _second.CatalogueEntryResultViewModel.ClassInGroup = _second.CatalogueEntryResultViewModel.ClassInGroupAutomatic = true;
                    }
                }
                // A new or cleared runner-up invalidates third, and clearing third clears fourth in
                // turn.
                if (Third != null && (changed || _second == null))
                {
                    Third = null;
                }

                // SetThirdList follows, so a single third candidate can be picked straight after
                // the second is set.
                CheckIsComplete();
                SetThirdList();
                FillRunOffList();
                RaisePropertyChanged(()=> Second);
                Messenger.Default.Send(new SaveChangesMessage(false) { GroupID = GroupID, CalcPoints = true });
            }
        }

        /// <summary>
        /// A non-null value needs Winner and Second to be set, since both ClassIDs are read.
        /// </summary>
        public CatalogueEntryViewModel Third
        {
            get => _third;
            set
            {
                var changed = _third != value;
                _third = value;
                // Re-applying the same third keeps place 4.
                if (changed || _third == null)
                    EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 2).ToList()
                        .ForEach(x =>
                        {
                            x.CatalogueEntryResultViewModel.GroupPlaceNumber = 0;
                            x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                        });
                if (_third != null)
                {
                    _third.CatalogueEntryResultViewModel.GroupPlaceNumber = 3;
                    // The class flag moves to the third only when neither higher place is from the
                    // same class.
                    if (_third.ClassID != _winner.ClassID && _third.ClassID != _second.ClassID)
                    {
                        EntryResultListForGroup.Where(x => x.ClassID == _third.ClassID && x.CatalogueEntryResultViewModel.ClassInGroup).ToList()
                            .ForEach(x =>
                            {
                                x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                            });
                        _third.CatalogueEntryResultViewModel.ClassInGroup = _third.CatalogueEntryResultViewModel.ClassInGroupAutomatic = true;
                    }
                }
                // A new or cleared third invalidates fourth.
                if (Fourth != null && (changed || _third == null))
                {
                    Fourth = null;
                }
                CheckIsComplete();
                SetFourthList();
                FillRunOffList();
                RaisePropertyChanged(()=> Third);
                Messenger.Default.Send(new SaveChangesMessage(false) { GroupID = GroupID });
            }
        }

        /// <summary>
        /// Has no changed check: every assignment, the same entry included, clears place 4 and then
        /// applies it again. A non-null value needs Winner, Second and Third set.
        /// </summary>
        public CatalogueEntryViewModel Fourth
        {
            get => _fourth;
            set
            {
                _fourth = value;
                EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 3).ToList()
                    .ForEach(x =>
                    {
                        x.CatalogueEntryResultViewModel.GroupPlaceNumber = 0;
                        x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                    });
                if (_fourth != null)
                {
                    _fourth.CatalogueEntryResultViewModel.GroupPlaceNumber = 4;
                    if (_fourth.ClassID != _winner.ClassID && _fourth.ClassID != Second.ClassID && _fourth.ClassID != Third.ClassID)
                    {
                        EntryResultListForGroup.Where(x => x.ClassID == _fourth.ClassID && x.CatalogueEntryResultViewModel.ClassInGroup).ToList()
                            .ForEach(x =>
                            {
                                x.CatalogueEntryResultViewModel.ClassInGroup = x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                            });
                        _fourth.CatalogueEntryResultViewModel.ClassInGroup = _fourth.CatalogueEntryResultViewModel.ClassInGroupAutomatic = true;
                    }
                }

                CheckIsComplete();
                // No candidate list is rebuilt here, as there is no fifth place.
                FillRunOffList();
                RaisePropertyChanged(()=> Fourth);
                Messenger.Default.Send(new SaveChangesMessage(false) { GroupID = GroupID });
            }
        }

        /// <summary>
        /// These derive from the list counts, but the view learns of a new count only when a Fill
        /// method raises the change.
        /// </summary>
        public bool IsFirstEnabled => WinnerList.Count > 0;
        public bool IsSecondEnabled => SecondList.Count > 0;
        public bool IsThirdEnabled => ThirdList.Count > 0;
        public bool IsFourthEnabled => FourthList.Count > 0;

        /// <summary>
        /// Created once on first read; its parameter must be "winner", "second", "third" or
        /// "fourth".
        /// </summary>
        public RelayCommand<string> ClearPlacingCommand
        {
            get
            {
                if (_clearPlacingCommand == null)
                {
                    _clearPlacingCommand = new RelayCommand<string>(x =>
                        {
                            ExecuteClearPlaceCommand(x);
                        },
                        x => CanExecuteClearPlaceCommand(x));
                }

                return _clearPlacingCommand;
            }
        }

        public bool IsComplete
        {
            get => _isComplete;
            set
            {
                _isComplete = value;
                RaisePropertyChanged(()=> IsComplete);
            }
        }

        public bool IsClassResultComplete
        {
            get => _isClassResultComplete;
            set
            {
                _isClassResultComplete = value;
                RaisePropertyChanged(()=> IsClassResultComplete);
            }
        }

        public string PrintBOBTitle { get; private set; }
        public string PrintChallengeTitle { get; private set; }

        private void ExecuteClearPlaceCommand(string param)
        {
            switch (param)
            {
                // Winner = null zeroes all group places but keeps Second to Fourth set, so they
                // are cleared here from the lowest up; each setter's own cascade then finds
                // nothing below it to clear.
                case "winner":
                    Winner = null;
                    if (Fourth != null) Fourth = null;
                    if (Third != null) Third = null;
                    if (Second != null) Second = null;
                    break;
                case "second":
                    // Second = null already clears Third, which clears Fourth, when they are set;
                    // the checks after it clear any left.
                    Second = null;
                    if (Fourth != null) Fourth = null;
                    if (Third != null) Third = null;
                    break;
                case "third":
                    Third = null;
                    if (Fourth != null) Fourth = null;
                    break;
                case "fourth":
                    Fourth = null;
                    break;
                default:
                    // Any other parameter throws, and CanExecute throws the same way, so a wrong
                    // CommandParameter fails as soon as the button's state is first queried.
                    throw new Exception("Unknown clear place command param.");
            }
        }
        /// <summary>
        /// A place can be cleared only when it is filled.
        /// </summary>
        private bool CanExecuteClearPlaceCommand(string param)
        {
            switch (param)
            {
                case "winner":
                    return Winner != null;
                case "second":
                    return Second != null;
                case "third":
                    return Third != null;
                case "fourth":
                    return Fourth != null;
                default:
                    throw new Exception("Unknown clear place command param.");
            }
        }
        /// <summary>
        /// Has no CanExecute, so it is always enabled; the parameter goes unchanged into
        /// PrintCertificatesMessage with the group and section IDs.
        /// </summary>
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

        private void ExecuteViewModelCommand(string param)
        {
            Messenger.Default.Send(new PrintCertificatesMessage(GroupID, BreedSectionID, param));
        }


        /// <summary>
        /// Writes the backing fields directly, so no placings or flags change, no save is sent and
        /// nothing is auto-picked. If two entries share a place number, the first in list order is
        /// taken. The fields must be set before the Fill calls, which read them, and the Fill
        /// methods append without clearing, so a second call duplicates candidates.
        /// </summary>
        public void SetWinnersForLoad()
        {
            _winner = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 1).FirstOrDefault();
            _second = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 2).FirstOrDefault();
            _third = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 3).FirstOrDefault();
            _fourth = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 4).FirstOrDefault();

            FillWinnerList();
            FillSecondList();
            FillThirdList();
            FillFourthList();
        }

        /// <summary>
        /// Candidates are breed winners eligible for challenge, sorted by CatalogueSequenceOrder;
        /// they are appended to what WinnerList already holds.
        /// </summary>
        public void FillWinnerList()
        {
            EntryResultListForGroup.Where(er => er.EligibleForChallenge && er.CatalogueEntryResultViewModel.BreedPlaceNumber == 1)
                .OrderBy(x=>x.CatalogueSequenceOrder).ToList()
                .ForEach(x =>
                {
                    WinnerList.Add(x);
                });
            RaisePropertyChanged(()=>IsFirstEnabled);
        }

        /// <summary>
        /// Rebuilds the winner candidates from scratch and re-applies the stored winner.
        /// </summary>
        public  void SetWinnerList()
        {
            WinnerList.Clear();
            FillWinnerList();
            // Assigning through the setter re-applies the group flags and saves, even when the
            // stored winner is unchanged; an unchanged winner keeps the stored lower placings.
            Winner = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 1).FirstOrDefault();
            bool isUpdated = false;
            // With no stored winner, the lower places are cleared and any leftover group place is
            // zeroed.
            if (Winner == null)
            {
                Second = null;
                Third = null;
                Fourth = null;
                foreach (var er in EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber > 0).ToList())
                {
                    er.CatalogueEntryResultViewModel.GroupPlaceNumber = 0;
                    isUpdated = true;
                }

                // Auto-picks only when the group has exactly one challenge-eligible entry and it
                // is a breed winner. For example, X eligible and first in breed with Y not
                // eligible gives count 1 and WinnerList [X], so X wins; if Y were eligible but
                // second in breed, the count is 2 and nothing is picked.
                if (EntryResultListForGroup.Count(er => er.EligibleForChallenge) == 1)
                {
                    if (WinnerList.Count == 1)
                    {
                        Winner = WinnerList.First();
                    }
                }
            }
            // Saves here only when a stale place had to be zeroed by this method.
            if (isUpdated)
            {
                Messenger.Default.Send(new SaveChangesMessage(false) { GroupID = GroupID });
            }

            CheckIsComplete();
        }

        /// <summary>
        /// Appends second-place candidates: every other challenge-eligible breed winner, plus, for
        /// "Standard", the winner's breed runner-up. For example, winner A from breed winners A and
        /// B, with A's runner-up A2, gives B and A2 in catalogue order for Standard and B alone for
        /// Alternative. The runner-up is not filtered by EligibleForChallenge.
        /// </summary>
        public void FillSecondList()
        {
            if (Winner != null)
            {
                CatalogueEntryViewModel breedRunnerUp = null;
                var list = EntryResultListForGroup
                    .Where(er => er.EventEntryID != Winner.EventEntryID && er.EligibleForChallenge && er.CatalogueEntryResultViewModel.BreedPlaceNumber == 1).ToList();
                // breedRunnerUp is always null at this point. Only Standard sections offer the
                // winner's breed runner-up (BreedPlaceNumber 2) as a candidate for second place.
                if (breedRunnerUp == null && GeneralSpecialsType == "Standard")
                {
                    breedRunnerUp = EntryResultListForGroup
                        .Where(x => x.BreedID == Winner.BreedID && x.CatalogueEntryResultViewModel.BreedPlaceNumber == 2).FirstOrDefault();
                }
                if (breedRunnerUp != null)
                {
                    list.Add(breedRunnerUp);
                }
                list.OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x =>
                {
                    SecondList.Add(x);
                });
            }

            RaisePropertyChanged(()=> IsSecondEnabled);
        }

        /// <summary>
        /// The list is emptied even when there is no winner, so no stale candidate can be picked.
        /// </summary>
        private void SetSecondList()
        {
            // Emptied without a winner too, so no stale candidate can be picked.
            SecondList.Clear();
            FillSecondList();
            if (Winner != null)
            {
                var second = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 2).FirstOrDefault();
                // A stored second is re-applied only while Second is already set; assigning the
                // same entry through the setter rewrites its flags and keeps places 3 and 4.
                if (second != null && Second != null)
                {
                    Second = second;
                }
                // A single candidate is picked at once; for example, a Standard group with one
                // breed, winner A and runner-up A2, gets A2 as second.
                if (Winner != null && Second == null && SecondList.Count == 1)
                {
                    Second = SecondList.First();
                }
            }

            CheckIsComplete();
        }

        /// <summary>
        /// Third candidates exist only for "Alternative": the remaining challenge-eligible breed
        /// winners other than the first and second. For other types the list stays empty and
        /// IsThirdEnabled is false.
        /// </summary>
        public void FillThirdList()
        {
            if (Second != null)
            {
                if (GeneralSpecialsType == "Alternative")
                {
                    EntryResultListForGroup
                        .Where(er => er.EventEntryID != Winner.EventEntryID && er.EventEntryID != Second.EventEntryID && er.EligibleForChallenge && er.CatalogueEntryResultViewModel.BreedPlaceNumber == 1)
                        .ToList().OrderBy(x => x.CatalogueSequenceOrder)
                        .ToList().ForEach(x =>
                        {
                            ThirdList.Add(x);
                        });
                }
            }
            RaisePropertyChanged(()=> IsThirdEnabled); 
        }

        /// <summary>
        /// The list is emptied even when there is no second, so no stale candidate can be picked.
        /// </summary>
        private void SetThirdList()
        {
            // Emptied without a second too, so no stale candidate can be picked.
            ThirdList.Clear();
            FillThirdList();
            if (Second != null)
            {
                var third = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 3).FirstOrDefault();
                if (third != null && Third != null)
                {
                    Third = third;
                }
                // For example, Alternative with breed winners A, B and C: winner A and second B
                // leave ThirdList [C], so C becomes third and FourthList is empty.
                if (Second != null && Third == null && ThirdList.Count == 1)
                {
                    Third = ThirdList.First();
                }
            }

            CheckIsComplete();
        }

        /// <summary>
        /// Fourth candidates exist only for "Alternative": breed winners not already placed first
        /// to third.
        /// </summary>
        public void FillFourthList()
        {
            if (Third != null)
            {
                if (GeneralSpecialsType == "Alternative")
                {
                    EntryResultListForGroup
                        .Where(er => er.EventEntryID != Winner.EventEntryID && er.EventEntryID != Second.EventEntryID && er.EventEntryID != Third.EventEntryID && er.EligibleForChallenge && er.CatalogueEntryResultViewModel.BreedPlaceNumber == 1)
                        .ToList().OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x =>
                        {
                            FourthList.Add(x);

                        });
                }
            }

            RaisePropertyChanged(()=> IsFourthEnabled);
        }

        /// <summary>
        /// The list is emptied even when there is no third, so no stale candidate can be picked.
        /// </summary>
        private void SetFourthList()
        {
            // Emptied without a third too, so no stale candidate can be picked.
            FourthList.Clear();
            FillFourthList();
            if (Third != null)
            {
                var fourth = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 4).FirstOrDefault();
                if (fourth != null && Fourth != null)
                {
                    Fourth = fourth;
                }
               
                
                if (Third != null && Fourth == null && FourthList.Count == 1)
                {
                    Fourth = FourthList.First();
                }
            }

            CheckIsComplete();
        }

        /// <summary>
        /// Every placing setter calls this, so SpecialsRunOffViewModelList must be assigned first;
        /// List.ForEach on a null list throws NullReferenceException.
        /// </summary>
        public void FillRunOffList()
        {
            SpecialsRunOffViewModelList.ForEach(runOffVM =>
            {
                runOffVM.SetWinnerForResult();
            });
            CheckIsRunOffComplete();
        }

        /// <summary>
        /// An empty run-off list counts as complete, since Any on no items is false.
        /// </summary>
        public void CheckIsRunOffComplete()
        {
            IsClassResultComplete = !SpecialsRunOffViewModelList.Any(x => !x.IsComplete);
        }

        public void CheckIsComplete()
        {
            // Only challenge-eligible entries with EntryResultStatusID 0 are in the run; a placed
            // entry with another status does not fill a place here.
            var entriesInRun = EntryResultListForGroup.Where(x => x.EligibleForChallenge && x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).ToList();
            if (entriesInRun.Count == 0)
            {
                IsComplete = true;
                return;
            }
            // A single entry in the run completes the result once it is first; otherwise the loop
            // below finds place 1 missing.
            if (entriesInRun.Count == 1)
            {
                if (entriesInRun.Any(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == 1))
                {
                    IsComplete = true;
                    return;
                }
            }

            // Non-Alternative types need places 1 and 2, an Alternative neuter section needs place
            // 1 only, and other Alternative sections need one place per entry up to 4; for
            // example, six entries need places 1 to 4.
            int placesToCheck = 2;
            if (GeneralSpecialsType == "Alternative")
            {
                if (BreedSectionID == BreedSections.Neuter)
                {
                    placesToCheck = 1;
                }
                else
                {
                    placesToCheck = entriesInRun.Count;
                    if (placesToCheck > 4) placesToCheck = 4;
                }
            }

            IsComplete = true;
            // Places 1 to placesToCheck must each be held by an entry still in the run; a
            // single missing place makes the result incomplete. For example, with three entries in
            // an Alternative non-neuter section, places 1, 2 and 3 must all be set.
            for (int i = 1; i < placesToCheck + 1; i++)
            {
                if (!entriesInRun.Any(x => x.CatalogueEntryResultViewModel.GroupPlaceNumber == i))
                {
                    IsComplete = false;
                }
            }
        }
    }
}
