/*
 * Manages the Best of Breed winner and runner-up for one breed, writing BreedPlaceNumber straight
 * onto the EntryResult objects passed in. ChallengeWinners holds the first-in-gender entries from
 * challenge classes, and picking a winner rebuilds ChallengeSeconds from it. Selections send
 * Messenger messages so other view models recalculate points and completeness, and a
 * ChallengeResultPlaceChanged for the same breed clears both picks. The _hasLoaded flag holds back
 * BOBResultPlaceChanged and that handler until construction ends.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class BestOfBreedResultViewModel : NotifyValidatePropertyBaseClass
    {
        private bool _hasLoaded;
        private List<EntryResult> _breedResults;
        private Visibility _challengeVisibility;
        private ObservableCollection<EntryResult> _challengeWinners;
        private ObservableCollection<EntryResult> _challengeSeconds;
        private EntryResult _bobWinner;
        private EntryResult _bobSecond;

        public int BreedID { get; set; }
        public BestOfBreedResultViewModel(List<EntryResult> breedResults, int breedID)
        {
            _breedResults = breedResults;

            BreedID = breedID;
            // Runs before _hasLoaded is set, so restored picks send CalculatePoints and
            // CheckIsBreedComplete but not BOBResultPlaceChanged.
            SetWinners();

            Messenger.Default.Register<ChallengeResultPlaceChanged>(this,
                r => OnChallengeResultPlaceChanged(r));
            _hasLoaded = true;
        }

        /// <summary>
        /// Both saved places are read before either setter runs, because setting BobWinner zeroes
        /// every BreedPlaceNumber; the BobSecond setter then puts the captured runner-up back to 2.
        /// </summary>
        public void SetWinners()
        {
            SetChallengeWinners();

            var bobWinner = _breedResults.Where(x => x.BreedPlaceNumber == 1).FirstOrDefault();
            var bobSecond = _breedResults.Where(x => x.BreedPlaceNumber == 2).FirstOrDefault();
            if (bobWinner != null)
            {
                BobWinner = bobWinner;
            }

            if (bobSecond != null)
            {
                BobSecond = bobSecond;
            }
        }

        private void OnChallengeResultPlaceChanged(ChallengeResultPlaceChanged resultPlaceChanged)
        {
            // Ignores messages for other breeds and any sent before construction ends.
            if (_hasLoaded && resultPlaceChanged.BreedID == BreedID)
            {
                // Clearing the winner zeroes all breed places and resends CalculatePoints and
                // CheckIsBreedComplete.
                BobWinner = null;
                BobSecond = null;
                SetChallengeWinners();
                RaisePropertyChanged(() => IsWinnerEnabled);
                RaisePropertyChanged(() => IsSecondEnabled);

                // A lone entry that is also the only challenge winner becomes Best of Breed with
                // no choice to make.
                if (_breedResults.Count == 1 && ChallengeWinners.Count == 1)
                {
                    BobWinner = _breedResults.First();
                }
            }
        }

        public Visibility ChallengeVisibility
        {
            get { return _challengeVisibility; }
            set
            {
                _challengeVisibility = value;
                RaisePropertyChanged(() => ChallengeVisibility);
            }
        }

        public int Challenge { get; set; }
        public int Reserve { get; set; }

        public bool IsWinnerEnabled => ChallengeWinners.Count > 0;

        /// <summary>
        /// A runner-up can only be picked once a winner exists and there is a runner-up
        /// candidate.
        /// </summary>
        public bool IsSecondEnabled => BobWinner != null && ChallengeSeconds.Count > 0;

        /// <summary>
        /// Keeps first-in-gender entries whose class counts toward either challenge, sorted by
        /// Dog.Gender descending; the same collection is refilled so bindings keep their reference.
        /// </summary>
        private void SetChallengeWinners()
        {
            ChallengeWinners.Clear();
            _breedResults.Where(r => r.GenderPlaceNumber == 1 && (r.Class.IncludeInChallenge || r.Class.IncludeInNeuterChallenge))
                .OrderByDescending(x => x.Dog.Gender)
                .ToList()
                .ForEach(x => { ChallengeWinners.Add(x); });
            RaisePropertyChanged(() => ChallengeWinners);
        }

        /// <summary>
        /// Created on first read and never replaced.
        /// </summary>
        public ObservableCollection<EntryResult> ChallengeWinners
        {
            get
            {
                if (_challengeWinners == null)
                {
                    _challengeWinners = new ObservableCollection<EntryResult>();
                }
                return _challengeWinners;
            }

        }

        /// <summary>
        /// Candidates are the challenge winners of the other gender plus the second-placed entries
        /// of BobWinner's gender; if BobWinner is the first dog, that means the first bitch and the
        /// second dog. Union drops duplicates.
        /// </summary>
        private void SetChallengeSeconds()
        {
            ChallengeSeconds.Clear();
            if (BobWinner != null)
            {
                var challengeSeconds = ChallengeWinners.Where(r => r.Dog.Gender != BobWinner.Dog.Gender)
                    .ToList();

                var sameGenderSeconds = _breedResults.Where(x => x.GenderPlaceNumber == 2 && x.Dog.Gender == BobWinner.Dog.Gender)
                    .ToList();

                challengeSeconds.Union(sameGenderSeconds)
                    .OrderByDescending(x => x.Dog.Gender)
                    .ToList()
                    .ForEach(x => { ChallengeSeconds.Add(x); });

                RaisePropertyChanged(() => ChallengeSeconds);
            }
        }

        public ObservableCollection<EntryResult> ChallengeSeconds
        {
            get
            {
                if (_challengeSeconds == null)
                {
                    _challengeSeconds = new ObservableCollection<EntryResult>();
                }
                return _challengeSeconds;
            }
        }

        /// <summary>
        /// Zeroes every BreedPlaceNumber and clears the runner-up through the field, skipping
        /// BobSecond's setter, then marks the new winner 1 and rebuilds the runner-up candidates.
        /// CalculatePoints and CheckIsBreedComplete go out on every set, null included.
        /// </summary>
        public EntryResult BobWinner
        {
            get { return _bobWinner; }
            set
            {
                _bobWinner = value;

                _breedResults.ForEach(x => { x.BreedPlaceNumber = 0; });
                _bobSecond = null;
                if (_bobWinner != null)
                {
                    _bobWinner.BreedPlaceNumber = 1;
                    SetChallengeSeconds();
                    RaisePropertyChanged(() => IsSecondEnabled);
                    if (_hasLoaded)
                    {
                        Messenger.Default.Send(new BOBResultPlaceChanged(BreedID,
                            _bobWinner.ClassID,
                            _bobWinner.Dog.Breed.GroupID,
                            _bobWinner.Class.BreedSectionID));
                    }
                }

                Messenger.Default.Send(new CalculatePoints(BreedID));
                Messenger.Default.Send(new CheckIsBreedComplete(BreedID));

                RaisePropertyChanged(() => BobWinner);
                // Raised because the runner-up was cleared above.
                RaisePropertyChanged(() => BobSecond);
            }
        }

        public EntryResult BobSecond
        {
            get { return _bobSecond; }
            set
            {
                _bobSecond = value;

                // Resets every place except the winner's 1, so no stale 2 remains.
                _breedResults.Where(x => x.BreedPlaceNumber != 1).ToList().ForEach(x => { x.BreedPlaceNumber = 0; });
                if (_bobSecond != null)
                {
                    _bobSecond.BreedPlaceNumber = 2;
                }

                RaisePropertyChanged(() => BobSecond);
                Messenger.Default.Send(new CheckIsBreedComplete(BreedID));
            }
        }

        /// <summary>
        /// Counts challenge-eligible entries: none is complete, one needs a winner, and more need a
        /// winner and a runner-up; three entries with only a winner give false.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                var entriesForChallenge = _breedResults.Where(r => r.Class.IncludeInChallenge || r.Class.IncludeInNeuterChallenge).ToList();

                if (entriesForChallenge.Count == 0)
                    return true;

                if (entriesForChallenge.Count == 1 && BobWinner != null)
                    return true;

                if (entriesForChallenge.Count > 1 && BobWinner != null && BobSecond != null)
                    return true;

                return false;
            }
        }
    }
}
