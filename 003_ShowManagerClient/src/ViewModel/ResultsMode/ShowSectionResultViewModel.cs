/*
 * Records the Best in Show placings for one breed section: it offers candidate entries for four
 * places, stores the chosen places on the entries themselves and keeps completion flags for the
 * view. Each place setter writes a show place number and moves the class-in-show flag onto the
 * placed entry. It then rebuilds the candidate list for the next place, refreshes the run-off view
 * models and sends a save message. SetWinnersForLoad restores stored places without running the
 * setters. SetWinnerList re-checks the winner and lets the setters cascade down through the lower
 * places.
 */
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
    /// <summary>
    /// Holds the four show places for one breed section. Setting a new entry in a place clears
    /// every place below it, moves the class-in-show flag to the placed entry's class, refills the
    /// next place's list and asks for a save. Places must be filled in order, because each setter
    /// reads the places above it.
    /// </summary>
    public class ShowSectionResultViewModel : NotifyPropertyBaseClass
    {
        /// <summary>
        /// Candidate lists for each place; the getters below create them on first use, so reading a
        /// list property never returns null.
        /// </summary>
        ObservableCollection<CatalogueEntryViewModel> _winnerList;
        ObservableCollection<CatalogueEntryViewModel> _secondList;
        ObservableCollection<CatalogueEntryViewModel> _thirdList;
        ObservableCollection<CatalogueEntryViewModel> _fourthList;

        /// <summary>
        /// Current entry in each place; SetWinnersForLoad writes these fields directly so that
        /// loading stored results clears nothing and sends no save message.
        /// </summary>
        CatalogueEntryViewModel _winner;
        CatalogueEntryViewModel _second;
        CatalogueEntryViewModel _third;
        CatalogueEntryViewModel _fourth;

        RelayCommand<string> _clearPlacingCommand;
        bool _isComplete;
        /// <summary>
        /// Every entry in the section. Show places and class-in-show flags live on each entry's
        /// CatalogueEntryResultViewModel, so the setters scan this list to clear old places and the
        /// Set*List methods read stored places back from it.
        /// </summary>
        public List<CatalogueEntryViewModel> EntryResultListForGroup { get; set; } = new List<CatalogueEntryViewModel>();

        /// <summary>
        /// Titles depend only on the specials scheme: "Alternative" gives numbered 1st and 2nd
        /// titles, and any other value gives "Best in Show" and "R/Up".
        /// </summary>
        public ShowSectionResultViewModel(int breedSectionID, string generalSpecialsType)
        {
            this.BreedSectionID = breedSectionID;
            this.GeneralSpecialsType = generalSpecialsType;
            if (this.GeneralSpecialsType =="Alternative")
            {
                // ShowSectionDisplayName has not been assigned yet at this point, so Format yields
                // " Best in Show 1st" and Trim drops the leading space.
                this.BIS1Title = string.Format("{0} Best in Show 1st", ShowSectionDisplayName).Trim();
                this.BIS2Title = "Best in Show 2nd";
            }
            else
            {
                this.BIS1Title = string.Format("{0} Best in Show", ShowSectionDisplayName).Trim();
                this.BIS2Title = "R/Up";
            }
            this.BIS3Title = "Best in Show 3rd";
            this.BIS4Title = "Best in Show 4th";
            // A changed run-off place recomputes IsClassResultComplete through
            // CheckIsRunOffComplete without touching the show places.
            Messenger.Default.Register<ShowClassRunOffPlaceChangedMessage>(this, (r) => { OnShowClassRunOffPlaceChanged(r); });
        }

        private void OnShowClassRunOffPlaceChanged(ShowClassRunOffPlaceChangedMessage r)
        {
            CheckIsRunOffComplete();
        }

        public string BIS1Title { get; set; }
        public string BIS2Title { get; set; }
        public string BIS3Title { get; set; }
        public string BIS4Title { get; set; }
        public string GeneralSpecialsType { get; set; }
        public int EventTypeID { get; set; }
        public int BreedSectionID { get; set; }
        public string ShowSectionDisplayName { get; set; }
        public bool IsAlternateGS
        {
            get
            {
                return GeneralSpecialsType == "Alternative";
            }
        }
     
        public List<BreedGroupViewModel> GroupShowStatus { get; set; }


        /// <summary>
        /// FillRunOffList and CheckIsRunOffComplete iterate this list, so it must be assigned
        /// before any place setter runs.
        /// </summary>
        public List<ShowSpecialsRunOffViewModel> SpecialsRunOffViewModelList { get; set; }

        

        #region LIST PROPERTIES
        public ObservableCollection<CatalogueEntryViewModel> WinnerList
        {
            get
            {
                // Lazily created so that bindings and Fill methods can add to it before any list
                // has been assigned.
                if (_winnerList == null)
                {
                    _winnerList = new ObservableCollection<CatalogueEntryViewModel>();
                }
                return _winnerList;
            }
            set {
                _winnerList = value;
            }
        }

        public ObservableCollection<CatalogueEntryViewModel> SecondList
        {
            get
            {
                if (_secondList == null)
                {
                    _secondList = new ObservableCollection<CatalogueEntryViewModel>();
                }
                return _secondList;
            }
            set
            {
                _secondList = value;
            }
        }

        public ObservableCollection<CatalogueEntryViewModel> ThirdList
        {
            get
            {
                if (_thirdList == null)
                {
                    _thirdList = new ObservableCollection<CatalogueEntryViewModel>();
                }
                return _thirdList;
            }
            set
            {
                _thirdList = value;
            }
        }

        public ObservableCollection<CatalogueEntryViewModel> FourthList
        {
            get
            {
                if (_fourthList == null)
                {
                    _fourthList = new ObservableCollection<CatalogueEntryViewModel>();
                }
                return _fourthList;
            }
            set
            {
                _fourthList = value;
            }
        }
        #endregion

        #region SELECTED ITEM PROPERTIES
        public CatalogueEntryViewModel Winner
        {
            get
            {
                return _winner;
            }
            set
            {
                // Compares against the old entry before it is overwritten. This decides whether
                // the lower places survive: re-applying the same winner keeps them.
                var changed = _winner != value;
                _winner = value;

                //First clear lower numbers, unless the same winner is re-applied
                if (changed || _winner == null)
                    EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber > 0).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ShowPlaceNumber = 0; x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                // The new winner takes the class-in-show flag from any other entry of its class,
                // so it is the only flagged entry of that class in the section.
                if (_winner != null)
                {
                    //First clear existing as won't have show number.
                    EntryResultListForGroup.Where(x => x.ClassID == _winner.ClassID && x.CatalogueEntryResultViewModel.ClassInShow == true).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                    _winner.CatalogueEntryResultViewModel.ShowPlaceNumber = 1;
                    _winner.CatalogueEntryResultViewModel.ClassInShow = true;
                    _winner.CatalogueEntryResultViewModel.ClassInShowAutomatic = true;
                    // Clearing Second through its setter also clears Third and Fourth. When the
                    // winner is unchanged, Second is left alone so its stored place still holds.
                    if (Second != null && changed)
                    {
                        Second = null;
                    }
                }

                this.RaisePropertyChanged(() => Winner);

                // Must run after the winner is stored, because the second-place candidates exclude
                // the winner and, in the Standard scheme, include the runner-up from the winner's
                // group.
                SetSecondList();
                FillRunOffList();

                // CalcPoints asks for points to be recalculated as well as saved; the Third and
                // Fourth setters send the message without it.
                Messenger.Default.Send(new SaveChangesMessage(false) { CalcPoints = true });

            }
        }

        public CatalogueEntryViewModel Second
        {
            get
            {
                return _second;
            }
            set
            {
                var changed = _second != value;
                // A changed or cleared second resets every place from 2 downward, along with those
                // entries' class-in-show flags.
                _second = value;
                //First clear lower places, unless the same second is re-applied
                if (changed || _second == null)
                    EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber > 1).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ShowPlaceNumber = 0; x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                if (_second != null)
                {
                    // Requires a winner to be set. Example: winner and second both in class 5, so
                    // the second gets place 2 but the winner keeps class 5's flag.
                    _second.CatalogueEntryResultViewModel.ShowPlaceNumber = 2;
                    //Only change class in show if not already set to first place
                    if (_second.ClassID != _winner.ClassID)
                    {
                        EntryResultListForGroup.Where(x => x.ClassID == _second.ClassID && x.CatalogueEntryResultViewModel.ClassInShow == true).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                        _second.CatalogueEntryResultViewModel.ClassInShow = true;
                        _second.CatalogueEntryResultViewModel.ClassInShowAutomatic = true;
                    }
                }
                // A new or cleared second invalidates third, and clearing third clears fourth.
                if (Third != null && (changed || _second == null))
                {
                    // Assigning null runs the Third setter, which in turn clears Fourth if it is
                    // set.
                    Third = null;
                }
                // Runs in this order: completion is checked, then the third-place candidates are
                // rebuilt from the new second, then the run-offs are refreshed against the new
                // places.
                CheckIsComplete();
                SetThirdList();
                FillRunOffList();

                this.RaisePropertyChanged(() => Second);

                Messenger.Default.Send(new SaveChangesMessage(false) { CalcPoints = true });

            }
        }

        public CatalogueEntryViewModel Third
        {
            get
            {
                return _third;
            }
            set
            {
                // Same pattern as Second: a changed or cleared third resets places 3 and 4 before
                // place 3 is written.
                var changed = _third != value;
                _third = value;
                //First clear lower places, unless the same third is re-applied
                if (changed || _third == null)
                    EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber > 2).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ShowPlaceNumber = 0; x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                if (_third != null)
                {
                    // Reads both _winner and _second, so the places above must already be filled.
                    // The flag moves only when neither of those shares this entry's class.
                    _third.CatalogueEntryResultViewModel.ShowPlaceNumber = 3;
                    //Only change class in show if not already set to first/second place
                    if (_third.ClassID != _winner.ClassID && _third.ClassID != _second.ClassID)
                    {
                        EntryResultListForGroup.Where(x => x.ClassID == _third.ClassID && x.CatalogueEntryResultViewModel.ClassInShow == true).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                        _third.CatalogueEntryResultViewModel.ClassInShow = true;
                        _third.CatalogueEntryResultViewModel.ClassInShowAutomatic = true;
                    }

                }
                // A new or cleared third invalidates fourth.
                if (Fourth != null && (changed || _third == null))
                {
                    Fourth = null;
                }
                // Rebuilds the fourth-place candidates, which exclude the winner, the second and
                // this third.
                CheckIsComplete();
                SetFourthList();
                FillRunOffList();

                this.RaisePropertyChanged(() => Third);

                // Sent without CalcPoints, unlike the Winner and Second setters.
                Messenger.Default.Send(new SaveChangesMessage(false));


            }
        }

        public CatalogueEntryViewModel Fourth
        {
            get
            {
                return _fourth;
            }
            set
            {
                _fourth = value;
                // No change check here: setting any value, even the same entry, first resets every
                // entry holding place 4.
                EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber > 3).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ShowPlaceNumber = 0; x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                if (_fourth != null)
                {
                    // The class check reads Winner, Second and Third, so all three places must be
                    // set before a fourth is chosen.
                    _fourth.CatalogueEntryResultViewModel.ShowPlaceNumber = 4;
                    //Only change class in show if not already set to first/second/third place
                    if (_fourth.ClassID != _winner.ClassID && _fourth.ClassID != Second.ClassID && _fourth.ClassID != Third.ClassID)
                    {
                        EntryResultListForGroup.Where(x => x.ClassID == _fourth.ClassID && x.CatalogueEntryResultViewModel.ClassInShow == true).ToList().ForEach(x => { x.CatalogueEntryResultViewModel.ClassInShow = false; x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; });

                        _fourth.CatalogueEntryResultViewModel.ClassInShow = true;
                        _fourth.CatalogueEntryResultViewModel.ClassInShowAutomatic = true;
                    }
                }
                // Fourth has no lower place, so there is no list to rebuild and no further
                // cascade.
                CheckIsComplete();
                FillRunOffList();

                this.RaisePropertyChanged(() => Fourth);

                Messenger.Default.Send(new SaveChangesMessage(false));

            }
        }
        #endregion
        #region LIST CONTROL PROPERTIES
        /// <summary>
        /// True only when the matching list has candidates; each Fill method raises the change
        /// after adding its entries.
        /// </summary>
        public bool IsFirstEnabled
        {
            get
            {
                return WinnerList.Count > 0;
            }
        }
        public bool IsSecondEnabled
        {
            get
            {
                return SecondList.Count > 0;
            }
        }

        public bool IsThirdEnabled
        {
            get
            {
                return ThirdList.Count > 0;
            }
        }

        public bool IsFourthEnabled
        {
            get
            {
                return FourthList.Count > 0;
            }
        }
        #endregion

        #region COMMANDS
        /// <summary>
        /// The parameter names the place to clear: "winner", "second", "third" or "fourth". Both
        /// the execute and can-execute handlers throw on any other value.
        /// </summary>
        public RelayCommand<string> ClearPlacingCommand
        {
            get
            {
                if (_clearPlacingCommand == null)
                {
                    _clearPlacingCommand = new RelayCommand<string>(x => ExecuteClearPlaceCommand(x), x => CanExecuteClearPlaceCommand(x));
                }
                return _clearPlacingCommand;
            }
        }

        /// <summary>
        /// Set by CheckIsComplete from the stored show places, not from the four selected
        /// properties.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return _isComplete;
            }
            set
            {
                _isComplete = value;
                this.RaisePropertyChanged(() => IsComplete);
            }
        }

        bool _isClassResultComplete;
        /// <summary>
        /// True when no run-off view model reports itself incomplete, which is also the case when
        /// the run-off list is empty.
        /// </summary>
        public bool IsClassResultComplete
        {
            get
            {
                return _isClassResultComplete;
            }
            set
            {
                _isClassResultComplete = value;
                this.RaisePropertyChanged(() => IsClassResultComplete);
            }
        }

       

        /// <summary>
        /// Clears the named place and then every place below it, from the bottom up. Each lower
        /// place is then already null when the one above it is cleared, so no setter cascades into
        /// another.
        /// </summary>
        private void ExecuteClearPlaceCommand(string param)
        {
            switch (param)
            {
                case "winner":
                    // A null winner clears every show place and flag in the section, but the
                    // setter leaves the lower properties set, so they are cleared explicitly
                    // below.
                    Winner = null;
                    if (Fourth != null)
                    {
                        Fourth = null;
                    }
                    if (Third != null)
                    {
                        Third = null;
                    }
                    if (Second != null)
                    {
                        Second = null;
                    }
                    break;
                case "second":
                    Second = null;
                    if (Fourth != null)
                    {
                        Fourth = null;
                    }
                    if (Third != null)
                    {
                        Third = null;
                    }
                    break;
                case "third":
                    Third = null;
                    if (Fourth != null)
                    {
                        Fourth = null;
                    }
                    break;
                case "fourth":
                    Fourth = null;
                    break;
                default:
                    throw new Exception("Unknown clear place command param.");

            }
        }

        /// <summary>
        /// The command is enabled only for a place that currently holds an entry.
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
        #endregion

        #region Print Certificate Commands
        private RelayCommand<string> _printCertificateViewModelCommand;
        /// <summary>
        /// Created without a can-execute handler, so the command can always run.
        /// </summary>
        public RelayCommand<string> PrintCertificateViewModelCommand
        {
            get
            {
                if (_printCertificateViewModelCommand == null)
                {
                    _printCertificateViewModelCommand = new RelayCommand<string>(x => ExecuteViewModelCommand(x));
                }
                return _printCertificateViewModelCommand;
            }
        }

        private void ExecuteViewModelCommand(string param)
        {
            // GroupTypes.GeneralSpecials (all groups) is passed together with this section's id and
            // the place key taken from the command parameter.
            Messenger.Default.Send<PrintCertificatesMessage>(new PrintCertificatesMessage(GroupTypes.GeneralSpecials, BreedSectionID, param));
        }
        #endregion
        #region Methods
        /// <summary>
        /// Rebuilds the four places from the show place numbers already stored on the entries. If
        /// two entries carry the same number, the first in list order wins.
        /// </summary>
        public void SetWinnersForLoad()
        {
            _winner = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 1).FirstOrDefault();
            _second = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 2).FirstOrDefault();
            _third = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 3).FirstOrDefault();
            _fourth = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 4).FirstOrDefault();

            // Runs in this order because each Fill method reads the places above it: second needs
            // Winner, and third and fourth need Winner, Second and Third.
            FillWinnerList();
            FillSecondList();
            FillThirdList();
            FillFourthList();
        }
        /// <summary>
        /// Candidates are entries eligible for challenge that won their group (group place 1), in
        /// catalogue order. Entries are appended, so a rebuild must clear the list first, as
        /// SetWinnerList does.
        /// </summary>
        public void FillWinnerList()
        {
            EntryResultListForGroup.Where(er => er.EligibleForChallenge && er.CatalogueEntryResultViewModel.GroupPlaceNumber == 1).OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => 
                WinnerList.Add(x));

            RaisePropertyChanged(() => IsFirstEnabled);
        }

        /// <summary>
        /// Rebuilds the winner candidates, then re-applies the stored winner through the setter so
        /// the class flags, the lower lists and the run-offs are refreshed.
        /// </summary>
        public void SetWinnerList()
        {
            //If breed has been moved or judging changed, check BIS is still appropriate. Any changes to breed etc. should then cascade through
            WinnerList.Clear();

            FillWinnerList();

            // Setting a different Winner wipes every show place, including place 1. The stored
            // winner is therefore read from the data before the setter runs, and the setter
            // reassigns place 1 to that same entry; re-applying the current winner keeps the
            // stored lower places.
            Winner = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 1).FirstOrDefault();

            // Becomes true only if an entry still holds a show place after the lower places are
            // cleared below, in which case one save message is sent at the end.
            bool saveRequired = false;


            // No stored winner, so all places are cleared and any show place that remains is reset
            // to 0.
            if (Winner == null)
            {
                Second = null;
                Third = null;
                Fourth = null;
                //BIS judge has changed
                var currentPlaceNumbers = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber > 0).ToList();

                foreach (var item in currentPlaceNumbers)
                {
                    item.CatalogueEntryResultViewModel.ShowPlaceNumber = 0;
                    saveRequired = true;
                }

                // With exactly one eligible entry in the section and one candidate, that entry
                // wins by default. Example: a single group winner becomes Winner, and the setter
                // then cascades to the lower lists.
                if (EntryResultListForGroup.Where(er => er.EligibleForChallenge).Count() == 1 && WinnerList.Count == 1)
                {
                    Winner = WinnerList.First();
                }
            }

            if (saveRequired)
            {
                Messenger.Default.Send(new SaveChangesMessage(false));
            }
            CheckIsComplete();
        }
        /// <summary>
        /// Candidates are the other eligible group winners. In the Standard scheme the winner's own
        /// group runner-up is added too. Example: winner from group A, Standard scheme: list =
        /// group B's winner + group A's place-2 entry, sorted by catalogue order.
        /// </summary>
        public void FillSecondList()
        {
            if (Winner != null)
            {
                CatalogueEntryViewModel alternateEntry = null;

                // Excludes the winner by EventEntryID rather than by reference.
                var resultList = EntryResultListForGroup.Where(er => er.EventEntryID != Winner.EventEntryID && er.EligibleForChallenge && er.CatalogueEntryResultViewModel.GroupPlaceNumber == 1).ToList();

                if (alternateEntry== null && GeneralSpecialsType == "Standard")
                {
                   // Matches on group place 2 in the winner's GroupID only; the eligibility flag
                   // is not checked for this entry.
                   alternateEntry = EntryResultListForGroup.Where(x => x.GroupID == Winner.GroupID && x.CatalogueEntryResultViewModel.GroupPlaceNumber == 2).FirstOrDefault();
                }

                if (alternateEntry != null)
                {
                    resultList.Add(alternateEntry);
                }
                resultList.OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => SecondList.Add(x));
            }
            RaisePropertyChanged(() => IsSecondEnabled);
        }
        /// <summary>
        /// Called from the Winner setter after the new winner is stored.
        /// </summary>
        private void SetSecondList()
        {
            // Emptied without a winner too, so no stale candidate can be picked.
            SecondList.Clear();
            FillSecondList();
            if (Winner != null)
            {
                // A stored place-2 entry survives only when the winner was re-applied, since a
                // changed winner has already reset places below 1.
                CatalogueEntryViewModel second = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 2).FirstOrDefault();

                if (second != null && Second != null)
                {
                    //Been reset - do not reset lower placings
                    Second = second;
                }

                // With exactly one candidate and nothing chosen, that candidate is placed
                // automatically, which cascades through the Second setter.
                if (Winner != null && Second == null)
                {
                    if (SecondList.Count == 1)
                    {
                        Second = SecondList.First();
                    }
                }

            }
            CheckIsComplete();
        }

        /// <summary>
        /// Only the Alternative scheme has third-place candidates: the remaining eligible group
        /// winners. Under any other scheme the list stays empty, so IsThirdEnabled is false.
        /// </summary>
        public void FillThirdList()
        {
            if (Second != null)
            {
                if (GeneralSpecialsType == "Alternative")
                {
                    EntryResultListForGroup.Where(er => er.EventEntryID != Winner.EventEntryID && er.EventEntryID != Second.EventEntryID && er.EligibleForChallenge && er.CatalogueEntryResultViewModel.GroupPlaceNumber == 1).ToList().OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => ThirdList.Add(x));
                }
            }
            RaisePropertyChanged(() => IsThirdEnabled);
        }

        /// <summary>
        /// Mirrors SetSecondList one place lower: re-apply a stored third if a third is already
        /// set, otherwise auto-pick a single candidate.
        /// </summary>
        private void SetThirdList()
        {
            // Emptied without a second too, so no stale candidate can be picked.
            ThirdList.Clear();
            FillThirdList();
            if (Second != null)
            {
                CatalogueEntryViewModel third = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 3).FirstOrDefault();

                if (third != null && Third != null)
                {
                    //Been reset
                    Third = third;
                }

                if (Second!=null && Third == null)
                {
                    if (ThirdList.Count == 1)
                    {
                        Third = ThirdList.First();
                    }
                }

            }
            CheckIsComplete();
        }

        /// <summary>
        /// Alternative scheme only: group winners not already placed first, second or third.
        /// </summary>
        public void FillFourthList()
        {
            if (Third != null)
            {
                if (GeneralSpecialsType == "Alternative")
                {
                    EntryResultListForGroup.Where(er => er.EventEntryID != Winner.EventEntryID && er.EventEntryID != Second.EventEntryID && er.EventEntryID != Third.EventEntryID && er.EligibleForChallenge && er.CatalogueEntryResultViewModel.GroupPlaceNumber == 1).ToList().OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => FourthList.Add(x));
                }
            }
            RaisePropertyChanged(() => IsFourthEnabled);
        }

        /// <summary>
        /// Mirrors SetThirdList for place 4; there is no further list to rebuild.
        /// </summary>
        private void SetFourthList()
        {
            // Emptied without a third too, so no stale candidate can be picked.
            FourthList.Clear();
            FillFourthList();
            if (Third != null)
            {
                CatalogueEntryViewModel fourth = EntryResultListForGroup.Where(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == 4).FirstOrDefault();

                if (fourth != null && Fourth != null)
                {
                    //Been reset
                    Fourth = fourth;
                }

                if (Third!= null && Fourth == null)
                {
                    if (FourthList.Count == 1)
                    {
                        Fourth = FourthList.First();
                    }
                }

            }
            CheckIsComplete();
        }

        /// <summary>
        /// Each run-off view model recomputes its own winner from the current results before the
        /// overall run-off completion is re-read.
        /// </summary>
        public void FillRunOffList()
        {
            SpecialsRunOffViewModelList.ForEach(runOffVM => runOffVM.SetWinnerForResult());
            CheckIsRunOffComplete();
        }

        public void CheckIsRunOffComplete()
        {
            IsClassResultComplete = !SpecialsRunOffViewModelList.Any(x => x.IsComplete == false);
        }

        /// <summary>
        /// Counts only entries eligible for challenge whose EntryResultStatusID is 0. Places 3 and
        /// 4 never affect the result.
        /// </summary>
        public void CheckIsComplete()
        {
            var entriesInRun = EntryResultListForGroup.Where(x => x.EligibleForChallenge && x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).ToList();

            // No counted entries leaves nothing to place, so the section is complete.
            if (entriesInRun.Count ==0)
            {
                IsComplete = true;
                return;
            }
            // A single counted entry is complete once it holds place 1; without place 1 it falls
            // through to the check below and fails.
            if (entriesInRun.Count == 1)
            {
                if (entriesInRun.Any(x=>x.CatalogueEntryResultViewModel.ShowPlaceNumber==1))
                {
                    IsComplete = true;
                    return;
                }
            }
            // The check requires show places 1 through maxPlace among the counted entries.
            // Example: maxPlace 2 requires one counted entry with show place 1 and one with show
            // place 2. The alternative scheme in section 2 needs only show place 1.
            int maxPlace = 2;
            // BreedSections.Neuter combined with the Alternative scheme is the only case where one
            // place is enough.
            if (GeneralSpecialsType == "Alternative" && BreedSectionID == BreedSections.Neuter)
            {
                maxPlace = 1;
            }
            // Starts true and is switched to false for each missing place, so a view bound to it
            // may see two change notifications in one check.
            IsComplete = true;
            for (int i = 1; i < maxPlace + 1; i++)
            {
                if (entriesInRun.Any(x => x.CatalogueEntryResultViewModel.ShowPlaceNumber == i) == false)
                {
                    IsComplete = false;
                }
            }


        }

        #endregion
    }
}
