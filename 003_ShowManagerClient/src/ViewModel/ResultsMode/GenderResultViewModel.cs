/*
 * Keeps the gender-level results for one breed, breed section and gender of an event: the
 * challenge winner and reserve (gender places 1 and 2) and, for FCI shows, the CACIB winner and
 * second (CACIB places 1 and 2). Candidate lists are built from the entries in ClassResultList,
 * and each choice is written into the entry's CatalogueEntryResultViewModel place numbers. Every
 * setter then sends SaveChangesMessage and/or GenderPlaceChangedMessage and recomputes the
 * completeness flags. SetWinners restores stored places on load and needs EntryResultStatusList
 * and ClassResultList to be set first. A matching ClassPlaceChangedMessage rebuilds the lists, and
 * Dispose unregisters from the messenger and disposes the class results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Messages;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class GenderResultViewModel : NotifyPropertyBaseClass, IDisposable
    {
        /// <summary>
        /// Public field rather than property; it only feeds GetKeyValue and is not compared when
        /// filtering incoming messages.
        /// </summary>
        public int EventID;
        private bool _IsComplete;
        private bool _isResComplete;
        private bool _isGenderComplete;
        /// <summary>
        /// Status objects chosen in place of a gender winner or reserve; their IDs are mirrored in
        /// the *EntryResultStatusID properties that the completeness checks read.
        /// </summary>
        private EntryResultStatus _winnerEntryResultStatus;
        private EntryResultStatus _secondEntryResultStatus;
        private ObservableCollection<CatalogueEntryViewModel> _challengeResultList;
        private ObservableCollection<CatalogueEntryViewModel> _resChallengeResultList;
        private CatalogueEntryViewModel _challenge;
        private CatalogueEntryViewModel _resChallenge;
        private int _winnerEntryResultStatusID;
        private int _secondEntryResultStatusID;
        /// <summary>
        /// Command fields are created lazily on first access by their properties and then reused.
        /// </summary>
        private RelayCommand<string> _printCacibCertificateCommand;
        private int _cacibWinnerEntryResultStatusID;
        private int _cacibSecondEntryResultStatusID;
        private EntryResultStatus _cacibWinnerEntryResultStatus;
        private EntryResultStatus _cacibSecondEntryResultStatus;
        private bool _IsCacibComplete;
        private bool _isResCacibComplete;
        private bool _isGenderCacibComplete;
        private ObservableCollection<CatalogueEntryViewModel> _cacibWinnerList;
        private ObservableCollection<CatalogueEntryViewModel> _cacibSecondList;
        private CatalogueEntryViewModel _cacibWinner;
        private CatalogueEntryViewModel _cacibSecond;
        private RelayCommand<string> _clearPlacingCommand;
        private RelayCommand<int> _scrollToTopCommand;

        /// <summary>
        /// The messenger registration made here stays active until Dispose calls Unregister, so an
        /// undisposed instance keeps reacting to class place changes.
        /// </summary>
        public GenderResultViewModel(int eventID, int breedID, int breedSectionID, bool gender, bool fciShow)
        {
            EventID = eventID;
            BreedID = breedID;
            BreedSectionID = breedSectionID;
            Gender = gender;
            FciShow = fciShow;

            Messenger.Default.Register<ClassPlaceChangedMessage>(this, r => OnClassPlaceChanged(r));
        }

        public string GetKeyValue()
        {
            var keyVal = Gender ? 1 : 0;
            return $"{EventID}.{BreedID}.{BreedSectionID}.{keyVal}";
        }

        public bool IsDisposed { get; set; }

        /// <summary>
        /// Messages for another breed, section or gender are ignored; the event is not checked, so
        /// only breed, section and gender tell instances apart.
        /// </summary>
        private void OnClassPlaceChanged(ClassPlaceChangedMessage r)
        {
            if (r.BreedID != BreedID || r.Gender != Gender || r.BreedSectionID != BreedSectionID)
                return;

            // Challenge lists are always rebuilt, while CACIB lists are rebuilt only on FCI shows.
            SetChallengeResultList();

            if (FciShow)
                SetCacibWinnerList();
        }

        public BreedSectionResultViewModel BreedSectionResultViewModel { get; set; }
        public string GenderSectionName { get; set; }
        public string GenderName { get; set; }
        public bool Gender { get; set; }
        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public bool IsBOB { get; set; }
        public bool FciShow { get; set; }

        public bool IsComplete
        {
            get => _IsComplete;
            set
            {
                _IsComplete = value;
                RaisePropertyChanged(() => IsComplete);
            }
        }

        public bool IsResComplete
        {
            get => _isResComplete;
            set
            {
                _isResComplete = value;
                RaisePropertyChanged(() => IsResComplete);
            }
        }

        public bool IsGenderComplete
        {
            get => _isGenderComplete;
            set
            {
                _isGenderComplete = value;
                RaisePropertyChanged(() => IsGenderComplete);
            }
        }

        /// <summary>
        /// Computed from the collection count, so it does not notify by itself;
        /// SetChallengeResultList raises the change after rebuilding the list.
        /// </summary>
        public bool IsChallengeEnabled => ChallengeResultList.Count > 0;

        public bool IsResChallengeEnabled => ResChallengeResultList.Count > 0;

        public List<EntryResultStatus> EntryResultStatusList { get; set; }

        public List<string> QualificationList { get; set; }

        public List<ClassResultViewModel> ClassResultList { get; set; }

        public int WinnerEntryResultStatusID
        {
            get => _winnerEntryResultStatusID;
            set { SetPropertyField(() => WinnerEntryResultStatusID, ref _winnerEntryResultStatusID, value); }
        }

        public int SecondEntryResultStatusID
        {
            get => _secondEntryResultStatusID;
            set { SetPropertyField(() => SecondEntryResultStatusID, ref _secondEntryResultStatusID, value); }
        }

        /// <summary>
        /// A null value is ignored entirely, so the stored status and the places stay as they were.
        /// </summary>
        public EntryResultStatus WinnerEntryResultStatus
        {
            get => _winnerEntryResultStatus;
            set
            {
                if (value == null)
                    return;

                _winnerEntryResultStatus = value;
                if (_winnerEntryResultStatus != null)
                {
                    // Compared before the ID is overwritten, so saveChange is true only when the
                    // status really changes.
                    var saveChange = WinnerEntryResultStatusID != value.EntryResultStatusID;
                    WinnerEntryResultStatusID = value.EntryResultStatusID;
                    // A status with a positive ID stands in for a placing: every gender place is
                    // reset to 0 and both placings are dropped, and a save is forced if any place
                    // was set.
                    if (_winnerEntryResultStatus.EntryResultStatusID > 0)
                    {
                        var entryList = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber > 0).ToList();

                        if (entryList.Any())
                            saveChange = true;

                        entryList.ForEach(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber = 0);

                        // Goes through the setters, so the reserve list is rebuilt and a
                        // GenderPlaceChangedMessage is sent as a side effect.
                        Challenge = null;
                        ResChallenge = null;
                    }

                    if (saveChange)
                        Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });
                }

                CheckIsGenderComplete();
            }
        }

        /// <summary>
        /// Any non-null status, including one with ID 0, clears the reserve; a null value skips
        /// that but still reruns the completeness check.
        /// </summary>
        public EntryResultStatus SecondEntryResultStatus
        {
            get => _secondEntryResultStatus;
            set
            {
                if (value != null)
                {
                    var saveChange = SecondEntryResultStatusID != value.EntryResultStatusID;
                    SecondEntryResultStatusID = value.EntryResultStatusID;
                    _secondEntryResultStatus = value;
                    ResChallenge = null;

                    if (saveChange)
                        Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });
                }

                CheckIsGenderComplete();
            }
        }
        
        /// <summary>
        /// Created on first read so bindings never receive null.
        /// </summary>
        public ObservableCollection<CatalogueEntryViewModel> ChallengeResultList
        {
            get
            {
                if (_challengeResultList == null)
                    _challengeResultList = new ObservableCollection<CatalogueEntryViewModel>();
                return _challengeResultList;
            }
            set => _challengeResultList = value;
        }

        public ObservableCollection<CatalogueEntryViewModel> ResChallengeResultList
        {
            get
            {
                if (_resChallengeResultList == null)
                    _resChallengeResultList = new ObservableCollection<CatalogueEntryViewModel>();
                return _resChallengeResultList;
            }
            set => _resChallengeResultList = value;
        }

        /// <summary>
        /// Writes backing fields directly, so no places are cleared and no save messages are sent
        /// while stored results are loaded; an ID with no match in EntryResultStatusList leaves its
        /// status null.
        /// </summary>
        public void SetWinners(int winnerResultStatusID, int secondResultStatusID, int cacibWinnerResultStatusID, int cacibSecondResultStatusID)
        {
            _winnerEntryResultStatusID = winnerResultStatusID;
            _secondEntryResultStatusID = secondResultStatusID;
            // Reads the property, which returns the field assigned just above.
            _winnerEntryResultStatus = EntryResultStatusList.Where(x => x.EntryResultStatusID == WinnerEntryResultStatusID).FirstOrDefault();
            _secondEntryResultStatus = EntryResultStatusList.Where(x => x.EntryResultStatusID == SecondEntryResultStatusID).FirstOrDefault();

            // The placings are restored from the stored place numbers before the lists are filled,
            // because FillResChallengeList builds its candidates relative to Challenge.
            _challenge = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber == 1).FirstOrDefault();
            _resChallenge = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber == 2).FirstOrDefault();

            FillChallengeList();
            FillResChallengeList();

            _cacibWinnerEntryResultStatusID = cacibWinnerResultStatusID;
            _cacibSecondEntryResultStatusID = cacibSecondResultStatusID;
            _cacibWinnerEntryResultStatus = EntryResultStatusList.Where(x => x.EntryResultStatusID == CacibWinnerEntryResultStatusID).FirstOrDefault();
            _cacibSecondEntryResultStatus = EntryResultStatusList.Where(x => x.EntryResultStatusID == CacibSecondEntryResultStatusID).FirstOrDefault();

            _cacibWinner = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber == 1).FirstOrDefault();
            _cacibSecond = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber == 2).FirstOrDefault();

            FillCacibWinnerList();
            FillCacibSecondList();
        }

        #region GenderChallenge

        /// <summary>
        /// Assigning a different challenge winner first clears every gender place and then marks
        /// the new winner 1. This keeps at most one winner and drops any reserve based on the old
        /// winner. Re-applying the same winner keeps the stored reserve and its status.
        /// </summary>
        public CatalogueEntryViewModel Challenge
        {
            get => _challenge;
            set
            {
                var saveChange = _challenge != value;
                _challenge = value;
                // Clears every gender place when the winner changes or is set to null. For
                // example, if A holds 1 and B holds 2 and C is chosen, both go to 0, C gets 1 and
                // the reserve is dropped.
                if (saveChange || _challenge == null)
                    GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber > 0).ToList().ForEach(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber = 0);
                if (_challenge != null)
                {
                    _challenge.CatalogueEntryResultViewModel.GenderPlaceNumber = 1;
                    if (saveChange)
                    {
                        // Looks up the status with ID 0; if the list has none, FirstOrDefault
                        // gives null and that setter only reruns the completeness checks.
                        SecondEntryResultStatus = EntryResultStatusList.Where(x => x.EntryResultStatusID == 0).FirstOrDefault(); 
                        ResChallenge = null;
                    }
                }

                RaisePropertyChanged(() => Challenge);
                // The reserve candidates depend on the winner, so the list is rebuilt after every
                // assignment, even an unchanged one.
                SetResChallengeResultList();

                // Only a change of challenge winner asks for points to be recalculated.
                if (saveChange)
                    Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID, CalcPoints = true });

                // Sent on every assignment, changed or not, unlike the reserve and CACIB setters.
                Messenger.Default.Send(new GenderPlaceChangedMessage(BreedSectionID, BreedID));
            }
        }

        public CatalogueEntryViewModel ResChallenge
        {
            get => _resChallenge;
            set
            {
                var saveChange = _resChallenge != value;
                _resChallenge = value;
                // Resets every place above 1, so the winner's 1 survives. For example, with X at 1
                // and Y at 2, choosing Z leaves X at 1, sets Y to 0 and Z to 2.
                GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber > 1).ToList().ForEach(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber = 0);
                if (_resChallenge != null)
                    _resChallenge.CatalogueEntryResultViewModel.GenderPlaceNumber = 2;

                CheckIsGenderComplete();
                RaisePropertyChanged(() => ResChallenge);

                if (saveChange)
                {
                    Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });
                    Messenger.Default.Send(new GenderPlaceChangedMessage(BreedSectionID, BreedID));
                }
            }
        }

        /// <summary>
        /// Candidates are the other challenge-eligible class winners plus the place-2 entry of the
        /// winner's class, sorted by catalogue order. The list is appended to, not cleared, and
        /// nothing is added when there is no winner.
        /// </summary>
        public void FillResChallengeList()
        {
            if (Challenge != null)
            {
                CatalogueEntryViewModel classRunnerUp = null;
                // The winner is excluded by EventEntryID, so it can never be offered as its own
                // reserve.
                var list = ClassResultList.SelectMany(x => x.EntryResultList.Where(er => er.EventEntryID != Challenge.EventEntryID && er.EligibleForChallenge && er.CatalogueEntryResultViewModel.ClassPlaceNumber == 1)).ToList();
                if (classRunnerUp == null)
                    classRunnerUp = GetEntryViewModelList().Where(x => x.ClassID == Challenge.ClassID && x.CatalogueEntryResultViewModel.ClassPlaceNumber == 2).FirstOrDefault();
        
                if (classRunnerUp != null)
                    list.Add(classRunnerUp);
            
                list.OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => ResChallengeResultList.Add(x));
            }

            RaisePropertyChanged(() => IsResChallengeEnabled);
        }

        /// <summary>
        /// Rebuilds the reserve candidates for the current winner and restores the reserve from
        /// place 2 through the setter, which sends messages only if the value differs.
        /// </summary>
        public void SetResChallengeResultList()
        {
            ResChallengeResultList.Clear();

            if (Challenge != null)
            {
                ResChallengeResultList.Clear();
                FillResChallengeList();

                ResChallenge = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber == 2).FirstOrDefault();

                // Picks the only candidate automatically, but only when no reserve exists and no
                // reserve status (ID 0) has been set.
                if (Challenge != null && ResChallenge == null && ResChallengeResultList.Count == 1 && SecondEntryResultStatusID == 0)
                    ResChallenge = ResChallengeResultList.First();
            }

            CheckIsGenderComplete();
        }

        #endregion

        #region ClassChallenge

        /// <summary>
        /// Class winners eligible for the challenge, in catalogue order; appends, so callers clear
        /// the list first.
        /// </summary>
        public void FillChallengeList()
        {
            ClassResultList.SelectMany(x => x.EntryResultList.Where(er => er.EligibleForChallenge && er.CatalogueEntryResultViewModel.ClassPlaceNumber == 1)).ToList()
                .OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => ChallengeResultList.Add(x));
        }

        /// <summary>
        /// Rebuilds winner candidates, restores the winner from place 1, and when there is none
        /// resets leftover gender places and may choose a single candidate automatically.
        /// </summary>
        public void SetChallengeResultList()
        {
            ChallengeResultList.Clear();
            FillChallengeList();

            // Reapplying the stored winner through the setter keeps its places, then rebuilds the
            // reserve list.
            Challenge = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber == 1).FirstOrDefault();

            var saveChange = false;
            // With no winner held, any remaining gender places are reset and counted as a change
            // to save.
            if (Challenge == null)
            {
                ResChallenge = null;

                foreach (var x in GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber > 0).ToList())
                {
                    x.CatalogueEntryResultViewModel.GenderPlaceNumber = 0;
                    saveChange = true;
                }

                // Picks automatically only when exactly one challenge-eligible entry exists across
                // all classes, it is the single candidate, and no winner status is set.
                if (ClassResultList.SelectMany(x => x.EntryResultList.Where(er => er.EligibleForChallenge)).Count() == 1 && ChallengeResultList.Count == 1 && WinnerEntryResultStatusID == 0)
                    Challenge = ChallengeResultList.First();
            }

            if (saveChange)
                Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });

            RaisePropertyChanged(() => IsChallengeEnabled);
            CheckIsGenderComplete();
        }

        #endregion

        #region PrintCertificate

        /// <summary>
        /// Parameter "1" prints for the CACIB winner and "2" for the second. CanExecute checks the
        /// winner for "1" and the second for any other value, so the button is disabled while that
        /// entry is missing.
        /// </summary>
        public RelayCommand<string> PrintCacibCertificateCommand => _printCacibCertificateCommand ?? (_printCacibCertificateCommand = 
            new RelayCommand<string>(param => 
            {
                if (param == "1")
                {
                    Messenger.Default.Send(new PrintCacibCertificateMessage(BreedID, CacibWinner.EventEntryID));
                }
                else if (param == "2")
                {
                    if (CacibSecond != null)
                        Messenger.Default.Send(new PrintCacibCertificateMessage(BreedID, CacibSecond.EventEntryID));
                }
            }, 
            canExecParam => canExecParam == "1" ? CacibWinner != null : CacibSecond != null));

        #endregion

        #region GenderCacibChallenge

        /// <summary>
        /// Mirrored from CacibWinnerEntryResultStatus and read by the CACIB completeness checks.
        /// </summary>
        public int CacibWinnerEntryResultStatusID
        {
            get => _cacibWinnerEntryResultStatusID;
            set { SetPropertyField(() => CacibWinnerEntryResultStatusID, ref _cacibWinnerEntryResultStatusID, value); }
        }

        public int CacibSecondEntryResultStatusID
        {
            get => _cacibSecondEntryResultStatusID;
            set { SetPropertyField(() => CacibSecondEntryResultStatusID, ref _cacibSecondEntryResultStatusID, value); }
        }

        /// <summary>
        /// A null value changes nothing. Any non-null status sends a save, even if it is unchanged,
        /// and a positive ID clears both CACIB placings through their setters.
        /// </summary>
        public EntryResultStatus CacibWinnerEntryResultStatus
        {
            get => _cacibWinnerEntryResultStatus;
            set
            {
                if (value != null)
                {
                    _cacibWinnerEntryResultStatus = value;
                    if (_cacibWinnerEntryResultStatus != null)
                    {
                        CacibWinnerEntryResultStatusID = value.EntryResultStatusID;
                        if (_cacibWinnerEntryResultStatus.EntryResultStatusID > 0)
                        {
                            CacibWinner = null;
                            CacibSecond = null;
                        }

                        Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });
                    }

                    CheckIsCacibGenderComplete();
                }
            }
        }

        /// <summary>
        /// Any non-null status clears the CACIB second and sends a save; null only reruns the
        /// completeness check.
        /// </summary>
        public EntryResultStatus CacibSecondEntryResultStatus
        {
            get => _cacibSecondEntryResultStatus;
            set
            {
                if (value != null)
                {
                    CacibSecondEntryResultStatusID = value.EntryResultStatusID;
                    _cacibSecondEntryResultStatus = value;
                    CacibSecond = null;
                    Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });
                }

                CheckIsCacibGenderComplete();
            }
        }

        public bool IsCacibComplete
        {
            get => _IsCacibComplete;
            set
            {
                _IsCacibComplete = value;
                RaisePropertyChanged(() => IsCacibComplete);
            }
        }

        public bool IsResCacibComplete
        {
            get => _isResCacibComplete;
            set
            {
                _isResCacibComplete = value;
                RaisePropertyChanged(() => IsResCacibComplete);
            }
        }

        public bool IsGenderCacibComplete
        {
            get => _isGenderCacibComplete;
            set
            {
                _isGenderCacibComplete = value;
                RaisePropertyChanged(() => IsGenderCacibComplete);
            }
        }

        /// <summary>
        /// Count-based like IsChallengeEnabled; SetCacibWinnerList raises its change after a
        /// rebuild.
        /// </summary>
        public bool IsCacibWinnerEnabled => CacibWinnerList.Count > 0;

        public bool IsCacibSecondEnabled => CacibSecondList.Count > 0;

        public ObservableCollection<CatalogueEntryViewModel> CacibWinnerList
        {
            get
            {
                if (_cacibWinnerList == null)
                    _cacibWinnerList = new ObservableCollection<CatalogueEntryViewModel>();
                return _cacibWinnerList;
            }
            set => _cacibWinnerList = value;
        }

        public ObservableCollection<CatalogueEntryViewModel> CacibSecondList
        {
            get
            {
                if (_cacibSecondList == null)
                    _cacibSecondList = new ObservableCollection<CatalogueEntryViewModel>();
                return _cacibSecondList;
            }
            set => _cacibSecondList = value;
        }

        /// <summary>
        /// Mirrors Challenge for CACIB: for a different winner all CACIB places are cleared, then
        /// the new winner is marked 1 and the second is cleared before the list of candidates is
        /// rebuilt. The same winner again keeps the stored second.
        /// </summary>
        public CatalogueEntryViewModel CacibWinner
        {
            get => _cacibWinner;
            set
            {
                var saveChange = _cacibWinner != value;
                _cacibWinner = value;
                if (saveChange || _cacibWinner == null)
                    GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber > 0).ToList().ForEach(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber = 0);
                if (_cacibWinner != null)
                {
                    _cacibWinner.CatalogueEntryResultViewModel.CacibPlaceNumber = 1;
                    // The second is dropped only when the winner actually changes, so re-applying
                    // the same winner keeps it.
                    if (CacibSecond != null && saveChange)
                        CacibSecond = null;
                }

                RaisePropertyChanged(() => CacibWinner);
                // Rebuilds the second's candidates on every assignment, because they depend on the
                // winner.
                SetCacibSecondList();

                if (saveChange)
                {
                    // Unlike a challenge change, a CACIB winner change does not ask for points to
                    // be recalculated; both messages are sent only on a change.
                    Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID, CalcPoints = false });
                    Messenger.Default.Send(new GenderPlaceChangedMessage(BreedSectionID, BreedID));
                }
            }
        }

        public CatalogueEntryViewModel CacibSecond
        {
            get => _cacibSecond;
            set
            {
                var saveChange = _cacibSecond != value;
                _cacibSecond = value;
                // Resets every CACIB place above 1, leaving the winner's 1 in place, then marks
                // the new second 2.
                GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber > 1).ToList().ForEach(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber = 0);
                if (_cacibSecond != null)
                    _cacibSecond.CatalogueEntryResultViewModel.CacibPlaceNumber = 2;

                CheckIsCacibGenderComplete();
                RaisePropertyChanged(() => CacibSecond);

                if (saveChange)
                {
                    Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });
                    Messenger.Default.Send(new GenderPlaceChangedMessage(BreedSectionID, BreedID));
                }
            }
        }

        /// <summary>
        /// Searches every entry in all classes rather than challenge-eligible classes only;
        /// candidates must be CACIB-eligible class winners whose qualification string equals
        /// "EXCELLENT" exactly.
        /// </summary>
        public void FillCacibWinnerList()
        {
            GetEntryViewModelList().Where(er => er.EligibleForCacib && er.CatalogueEntryResultViewModel.ClassPlaceNumber == 1 && er.CatalogueEntryResultViewModel.Qualification == "EXCELLENT")
                .OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => CacibWinnerList.Add(x));
        }

        /// <summary>
        /// Rebuilds the winner candidates, restores the winner from CACIB place 1, and when there
        /// is none resets leftover CACIB places and may pick a single candidate.
        /// </summary>
        public void SetCacibWinnerList()
        {
            CacibWinnerList.Clear();
            FillCacibWinnerList();

            // Restores the stored CACIB winner through the setter, which keeps its places and
            // rebuilds the second list.
            CacibWinner = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber == 1).FirstOrDefault();

            var saveChange = false;
            if (CacibWinner == null)
            {
                CacibSecond = null;
                foreach (var x in GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber > 0).ToList())
                {
                    x.CatalogueEntryResultViewModel.CacibPlaceNumber = 0;
                    saveChange = true;
                }

                // Auto-selection needs exactly one CACIB-eligible entry and one candidate; unlike
                // the challenge case it does not look at the winner status.
                if (GetEntryViewModelList().Where(er => er.EligibleForCacib).Count() == 1 && CacibWinnerList.Count == 1)
                    CacibWinner = CacibWinnerList.First();
            }

            if (saveChange)
                Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID });

            RaisePropertyChanged(() => IsCacibWinnerEnabled);
            RaisePropertyChanged(() => IsCacibComplete);
        }

        /// <summary>
        /// Candidates are the other "EXCELLENT" CACIB-eligible class winners plus the "EXCELLENT"
        /// place-2 entry of the winner's class, sorted by catalogue order and appended to the list.
        /// </summary>
        public void FillCacibSecondList()
        {
            if (CacibWinner != null)
            {
                CatalogueEntryViewModel classRunnerUp = null;
                var list = GetEntryViewModelList().Where(er => er.EventEntryID != CacibWinner.EventEntryID && er.EligibleForCacib && er.CatalogueEntryResultViewModel.ClassPlaceNumber == 1 && er.CatalogueEntryResultViewModel.Qualification == "EXCELLENT").ToList();

                // The runner-up is not checked for EligibleForCacib, only for its class, place and
                // qualification.
                if (classRunnerUp == null)
                    classRunnerUp = GetEntryViewModelList().Where(x => x.ClassID == CacibWinner.ClassID && x.CatalogueEntryResultViewModel.ClassPlaceNumber == 2 && x.CatalogueEntryResultViewModel.Qualification == "EXCELLENT").FirstOrDefault();

                if (classRunnerUp != null)
                    list.Add(classRunnerUp);

                list.OrderBy(x => x.CatalogueSequenceOrder).ToList().ForEach(x => CacibSecondList.Add(x));
            }

            RaisePropertyChanged(() => IsCacibSecondEnabled);
        }

        /// <summary>
        /// Rebuilds the second's candidates, keeps the stored place-2 entry when a second is
        /// already held, and picks the only candidate when no second is set.
        /// </summary>
        public void SetCacibSecondList()
        {
            CacibSecondList.Clear();

            if (CacibWinner != null)
            {
                CacibSecondList.Clear();
                FillCacibSecondList();

                var newSecondEntry = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.CacibPlaceNumber == 2).FirstOrDefault();

                // The stored entry is re-applied only while a second is already held; otherwise
                // the auto-pick below decides.
                if (newSecondEntry != null && CacibSecond != null)
                    CacibSecond = newSecondEntry;

                if (CacibWinner != null && CacibSecond == null && CacibSecondList.Count == 1)
                    CacibSecond = CacibSecondList.First();
            }

            CheckIsCacibGenderComplete();
        }

        /// <summary>
        /// Parameters "winner" and "second" select which CACIB placing to clear.
        /// </summary>
        public RelayCommand<string> ClearPlacingCommand  => _clearPlacingCommand ?? (_clearPlacingCommand = new RelayCommand<string>(x => ExecuteClearPlaceCommand(x), x => CanExecuteClearPlaceCommand(x)));

        private void ExecuteClearPlaceCommand(string param)
        {
            switch (param)
            {
                case "winner":
                    // Clearing the winner through its setter resets every CACIB place, and the
                    // second is then cleared as well.
                    CacibWinner = null;
                    if (CacibSecond != null)
                        CacibSecond = null;
                    break;
                case "second":
                    CacibSecond = null;
                    break;
                default:
                    // Any other parameter throws, both here and in CanExecute, so a binding must
                    // pass one of the two known values.
                    throw new Exception("Unknown clear place command param.");
            }
        }

        private bool CanExecuteClearPlaceCommand(string param)
        {
            switch (param)
            {
                case "winner":
                    return CacibWinner != null;
                case "second":
                    return CacibSecond != null;
                default:
                    throw new Exception("Unknown clear place command param.");
            }
        }

        #endregion

        /// <summary>
        /// The integer parameter is ignored and the command is always executable.
        /// </summary>
        public RelayCommand<int> ScrollToTopCommand => _scrollToTopCommand ?? (_scrollToTopCommand = new RelayCommand<int>(exec => Messenger.Default.Send(new ScrollToTopMessage()), canExec => true));

        /// <summary>
        /// Flattens the entries of every class into a new list on each call, so callers can change
        /// place numbers inside ForEach without altering the sequence being enumerated.
        /// </summary>
        public List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            return ClassResultList.SelectMany(x => x.EntryResultList).ToList();
        }

        /// <summary>
        /// The gender flags are computed before they are combined, and the CACIB flags are
        /// refreshed too, so every gender change also updates the CACIB flags.
        /// </summary>
        public void CheckIsGenderComplete()
        {
            CheckIsComplete();
            CheckIsResComplete();
            IsGenderComplete = IsComplete && IsResComplete;
            CheckIsCacibGenderComplete();
        }

        internal void CheckIsComplete()
        {
            // Gathers entries without a status (ID 0) in challenge-eligible classes. The result is
            // complete when there are none, when a winner status is set, or when one of them holds
            // place 1; two unplaced entries and winner status 0 give false.
            var list = ClassResultList.Where(x => x.EligibleForChallenge).SelectMany(cr => cr.EntryResultList.Where(x => x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).Select(x => x.CatalogueEntryResultViewModel)).ToList();
            if (list.Count == 0)
                IsComplete = true;
            else
            {
                if (WinnerEntryResultStatusID > 0)
                    IsComplete = true;
                else
                    IsComplete = list.Any(x => x.GenderPlaceNumber == 1);
            }
        }

        internal void CheckIsResComplete()
        {
            // Same as CheckIsComplete, but the winner at place 1 is excluded, so a class with only
            // the winner unstatused counts as complete.
            var list = ClassResultList.Where(x => x.EligibleForChallenge).SelectMany(cr => cr.EntryResultList.Where(x => x.CatalogueEntryResultViewModel.EntryResultStatusID == 0 && x.CatalogueEntryResultViewModel.GenderPlaceNumber != 1).Select(x => x.CatalogueEntryResultViewModel)).ToList();
            if (list.Count == 0)
                IsResComplete = true;
            else
            {
                // Either a winner status or a reserve status makes the reserve complete without a
                // place 2.
                if (WinnerEntryResultStatusID > 0)
                    IsResComplete = true;
                else if (SecondEntryResultStatusID > 0)
                    IsResComplete = true;
                else
                    IsResComplete = list.Any(x => x.GenderPlaceNumber == 2);
            }
        }

        internal void CheckIsCacibComplete()
        {
            // Limited to CACIB-eligible entries inside challenge-eligible classes, with no status
            // set; complete when there are none, when a CACIB winner status is set, or when one
            // holds CACIB place 1.
            var list = ClassResultList.Where(x => x.EligibleForChallenge).SelectMany(cr => cr.EntryResultList.Where(x => x.EligibleForCacib && x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).Select(x => x.CatalogueEntryResultViewModel)).ToList();
            if (list.Count == 0)
                IsCacibComplete = true;
            else
            {
                if (CacibWinnerEntryResultStatusID > 0)
                    IsCacibComplete = true;
                else
                    IsCacibComplete = list.Any(x => x.CacibPlaceNumber == 1);
            }
        }

        internal void CheckIsResCacibComplete()
        {
            // Excludes the CACIB winner; a status for either the CACIB winner or the second also
            // counts as complete.
            var list = ClassResultList.Where(x => x.EligibleForChallenge).SelectMany(cr => cr.EntryResultList.Where(x => x.EligibleForCacib && x.CatalogueEntryResultViewModel.EntryResultStatusID == 0 && x.CatalogueEntryResultViewModel.CacibPlaceNumber != 1).Select(x => x.CatalogueEntryResultViewModel)).ToList();
            if (list.Count == 0)
                IsResCacibComplete = true;
            else
            {
                if (CacibWinnerEntryResultStatusID > 0)
                    IsResCacibComplete = true;
                else if (CacibSecondEntryResultStatusID > 0)
                    IsResCacibComplete = true;
                else
                    IsResCacibComplete = list.Any(x => x.CacibPlaceNumber == 2);
            }
        }

        internal void CheckIsCacibGenderComplete()
        {
            CheckIsCacibComplete();
            CheckIsResCacibComplete();
            IsGenderCacibComplete = IsCacibComplete && IsResCacibComplete;
        }

        public void Dispose()
        {
            // Unregisters first so no message reaches the object while its class results are
            // disposed.
            Messenger.Default.Unregister(this);
            ClassResultList.ForEach(x => x.Dispose());
            // Replaced with an empty list so later fills and checks run over no entries rather
            // than disposed ones.
            ClassResultList = new List<ClassResultViewModel>();
            BreedSectionResultViewModel = null;
            IsDisposed = true;
        }
    }
}
