/*
 * Manages the challenge placings for one breed and gender, keeping Winner and Second in step with
 * each entry's GenderPlaceNumber. ClassWinners holds the first-placed entries of challenge
 * classes, and ClassSeconds holds the reserve candidates derived from the current winner. Both
 * collections are rebuilt when a ResultPlaceChanged message for the same breed and gender arrives.
 * After loading, each change to Winner or Second broadcasts ChallengeResultPlaceChanged for the
 * breed section. IsComplete reports whether enough placings exist for the number of challenge
 * entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class BreedGenderResultViewModel : NotifyValidatePropertyBaseClass
    {
        /// <summary>
        /// Stays false while the constructor runs, so placings restored from stored data neither
        /// react to messages nor broadcast ChallengeResultPlaceChanged.
        /// </summary>
        private bool _hasLoaded = false;
        private List<EntryResult> _genderResults;
        private Visibility _challengeVisibility;
        private ObservableCollection<EntryResult> _classWinners;
        private ObservableCollection<EntryResult> _classSeconds;
        private EntryResult _winner;
        private EntryResult _second;

        public int BreedID { get; set; }
        public bool Gender { get; set; }
        public string GenderName { get; set; }

        public BreedGenderResultViewModel(List<EntryResult> genderResults, int breedID, bool gender, string genderName)
        {
            _genderResults = genderResults;

            BreedID = breedID;
            Gender = gender;
            GenderName = genderName;

            // Runs before registration and before _hasLoaded is set, so restoring saved placings
            // sends no messages.
            SetWinners();
            Messenger.Default.Register<ResultPlaceChanged>(this, r =>
            {
                OnResultPlaceChanged(r);
            });
            _hasLoaded = true;
        }

        public List<EntryResult> GenderWinners
        {
            get
            {
                return _genderResults.Where(x => x.GenderPlaceNumber == 1).ToList();
            }
        }

        public void SetWinners()
        {
            SetClassWinners();

            // Both entries are read before either property is set, because the Winner setter
            // zeroes every GenderPlaceNumber and the second place would otherwise be lost.
            EntryResult firstWinner = _genderResults.Where(x => x.GenderPlaceNumber == 1).FirstOrDefault();
            EntryResult secondWinner = _genderResults.Where(x => x.GenderPlaceNumber == 2).FirstOrDefault();

                if (firstWinner != null)
                {
                    Winner = firstWinner;
                }

                if (secondWinner != null)
                {
                    Second = secondWinner;
                }
        }

        private void OnResultPlaceChanged(ResultPlaceChanged resultPlaceChanged)
        {
            if (_hasLoaded)
            {
                if (resultPlaceChanged.BreedID == BreedID)
                {
                    if (resultPlaceChanged.Gender == Gender)
                    {
                        // Clearing Winner also clears Second and zeroes every gender place, so a
                        // change of class placings discards the earlier challenge choice. Once
                        // loaded, it also broadcasts a challenge change, and that broadcast reads
                        // the first result, so the list must not be empty.
                        Winner = null;
                        Second = null;
                        SetClassWinners();

                        RaisePropertyChanged(() => IsWinnerEnabled);
                        RaisePropertyChanged(() => IsSecondEnabled);

                        // When the gender has exactly one result, and that result is its only
                        // challenge class winner, it is made the winner automatically.
                        if (_genderResults.Count == 1 && ClassWinners.Count == 1)
                        {
                            Winner = _genderResults.First();
                        }
                    }
                }
            }
        }

        private void SetClassWinners()
        {
            ClassWinners.Clear();
            // Only first places in classes counted for the challenge or the neuter challenge
            // qualify. With no such class winner, IsWinnerEnabled turns false.
            _genderResults.Where(r => (r.ClassPlaceNumber == 1 && (r.Class.IncludeInChallenge || r.Class.IncludeInNeuterChallenge))).ToList().ForEach(x =>
            {
                ClassWinners.Add(x);
            });
        }

        private void SetClassSeconds()
        {
            ClassSeconds.Clear();
            if (Winner != null)
            {
                // Reserve candidates are the winners of every other challenge class plus the
                // second place in the winner's own class. For example, if the winner comes from
                // class A, the class B winner and the class A runner-up are offered.
                List<EntryResult> otherClassWinners = ClassWinners.Where(r => r.ClassID != Winner.ClassID).ToList();
                List<EntryResult> matchingClassSeconds = _genderResults.Where(x => x.ClassPlaceNumber == 2 && x.ClassID == Winner.ClassID).ToList();

                otherClassWinners.Union(matchingClassSeconds).ToList().ForEach(x =>
                {
                    ClassSeconds.Add(x);
                });
            }
        }

        public Visibility ChallengeVisibility
        {
            get
            {
                return _challengeVisibility;
            }
            set
            {
                _challengeVisibility = value;
                RaisePropertyChanged(() => ChallengeVisibility);
            }
        }

        public int Challenge { get; set; }
        public int Reserve { get; set; }

        public bool IsWinnerEnabled
        {
            get
            {
                return ClassWinners.Count > 0;
            }
        }

        public bool IsSecondEnabled
        {
            get
            {
                // A reserve can only be picked once a winner exists and there is at least one
                // reserve candidate.
                return Winner != null && ClassSeconds.Count > 0;
            }
        }

        public ObservableCollection<EntryResult> ClassWinners
        {
            get
            {
                if (_classWinners == null)
                {
                    _classWinners = new ObservableCollection<EntryResult>();
                }
                return _classWinners;
            }
        }

        public ObservableCollection<EntryResult> ClassSeconds
        {
            get
            {
                if (_classSeconds == null)
                {
                    _classSeconds = new ObservableCollection<EntryResult>();
                }
                return _classSeconds;
            }
        }

        public EntryResult Winner
        {
            get
            { 
                return _winner; 

            }
            set 
            { 
                _winner = value;

                // Every gender place is zeroed and _second is cleared through the field, so the
                // Second setter and its broadcast are skipped. The change is announced by the
                // raise of Second at the end.
                _genderResults.ForEach(x =>
                {
                    x.GenderPlaceNumber = 0;
                });
                _second = null;

                if (_winner != null)
                {
                    Winner.GenderPlaceNumber = 1;
                    // ClassSeconds depends on the winner's class, so it is rebuilt here. With a
                    // null winner, the old candidates stay in the collection.
                    SetClassSeconds();
                    RaisePropertyChanged(() => IsSecondEnabled);
                }
                
                if (_hasLoaded)
                {
                    Messenger.Default.Send<ChallengeResultPlaceChanged>(new ChallengeResultPlaceChanged(BreedID, Gender, _genderResults.First().Class.BreedSectionID));
                }
                RaisePropertyChanged(() => Winner); 
                RaisePropertyChanged(() => Second);

            }
        }

        public EntryResult Second
        {
            get 
            { 
                return _second; 
            }
            set 
            { 
                _second = value;

                // The winner's place 1 is kept, and every other gender place is cleared before the
                // new second takes place 2.
                _genderResults.Where(x => x.GenderPlaceNumber != 1).ToList().ForEach(x=> 
                {
                    x.GenderPlaceNumber = 0;
                });


                if (_second != null)
                {
                    _second.GenderPlaceNumber = 2;
                }

                if (_hasLoaded)
                {
                    Messenger.Default.Send<ChallengeResultPlaceChanged>(new ChallengeResultPlaceChanged(BreedID, Gender, _genderResults.First().Class.BreedSectionID));
                }
                
                RaisePropertyChanged(() => Second); 
            }
        }

        public bool IsComplete
        {
            get
            {
                // Counts challenge entries, not class winners. No such entry needs no placings,
                // one needs a winner, and two or more need both a winner and a second.
                List<EntryResult> entriesForChallenge = _genderResults.Where(r => (r.Class.IncludeInChallenge || r.Class.IncludeInNeuterChallenge)).ToList();

                if (entriesForChallenge.Count == 0)
                {
                    return true;
                }

                if (entriesForChallenge.Count == 1)
                {
                    if (Winner != null)
                    {
                        return true;
                    }
                }

                if (entriesForChallenge.Count > 1)
                {
                    if (Winner != null && Second != null)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }

    public static class ResultsExtensions
    {
        /// <summary>
        /// True when at least one entry holds class place 1. An empty list gives false.
        /// </summary>
        public static bool HasWinner(this List<EntryResult> results)
        {
            return results.Where(r => r.ClassPlaceNumber == 1).ToList().Count > 0;
        }
        public static bool HasAbsent(this List<EntryResult> results)
        {
            // True when at least one entry is marked absent.
            return results.Where(r => r.IsAbsent).ToList().Count > 0;
        }
    }
}
