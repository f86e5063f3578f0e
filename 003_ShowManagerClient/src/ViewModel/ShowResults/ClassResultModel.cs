/*
 * Tracks one class's entries and placings on the show results screen. SetPlaceCommand gives an
 * entry the next class place, re-validates, and sends ResultPlaceChanged with the entry's breed,
 * gender, class, group and breed section. ResetCounterCommand clears every placing field and sends
 * the same message, built from the first entry. IsCompleted and Validate judge the class from its
 * place-1 winners and its absent entries.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Client.ViewModel.ShowEventResults;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class ClassResultModel : NotifyValidatePropertyBaseClass
    {
        bool _hasEntries;
        List<EntryResult> _entryList;

        RelayCommand<EntryResult> _setPlaceCommand;
        RelayCommand _resetCounterCommand;

        public ClassResultModel()
        {
            // Reason list keyed 1 and 2, fixed at construction.
            AbsentReasons = new Dictionary<int, string>();
            AbsentReasons.Add(1, "Absent");
            AbsentReasons.Add(2, "Excused");
        }

        public Dictionary<int, string> AbsentReasons { get; set; }

        public string ClassNumber { get; set; }
        public string ClassName { get; set; }
        public int ClassSequenceOrder { get; set; }
        public bool HasEntries
        {
            get { return _hasEntries; }
            // Raises the change notification on every set.
            set { _hasEntries = value;
                RaisePropertyChanged(() => HasEntries);
            }
        }


        public List<EntryResult> Entries
        {
            get
            {
                // The getter creates an empty list on demand, so Entries is never null.
                if (_entryList == null)
                {
                    _entryList = new List<EntryResult>();
                }
                return _entryList;
            }
            set
            {
                _entryList = value;
            }
        }

        public RelayCommand<EntryResult> SetPlaceCommand
        {
            get
            {
                if (_setPlaceCommand == null)
                {
                    _setPlaceCommand = new RelayCommand<EntryResult>(
                        (entry) =>
                        {
                            // The next place is one above the highest; with places 0, 0 and 1 the
                            // entry gets 2, and the first pick gets 1 because unplaced entries
                            // hold 0.
                            var placeNumber = Entries.Max(x => x.ClassPlaceNumber);
                            entry.ClassPlaceNumber = placeNumber + 1;
                            // Validation runs before the message is sent, so the errors already
                            // reflect the new place.
                            Validate();
                            Messenger.Default.Send<ResultPlaceChanged>(new ResultPlaceChanged(
                                entry.Dog.Breed.BreedID,
                                entry.Dog.Gender,
                                entry.ClassID,
                                entry.Dog.Breed.GroupID,
                                entry.Class.BreedSectionID));
                        },
                        (entry) =>
                        {
                            // A null parameter leaves the command enabled; placed or absent
                            // entries cannot be placed again.
                            return (entry == null) || (entry.ClassPlaceNumber <= 0 && !entry.IsAbsent);
                        });
                }
                return _setPlaceCommand;
            }
        }

        public RelayCommand ResetCounterCommand
        {
            get
            {
                if (_resetCounterCommand == null)
                {
                    _resetCounterCommand = new RelayCommand(
                        () =>
                        {
                            // Clears the breed and CACIB places and all the win flags, not just
                            // the class place.
                            Entries.ForEach(e =>
                            {
                                e.ClassPlaceNumber = 0;
                                e.BreedPlaceNumber = 0;
                                e.CacibPlaceNumber = 0;
                                e.OverallPuppyWinner = false;
                                e.ClassInBreed = false;
                                e.OverallPuppyWinner = false;
                                e.ClassInGroup = false;
                                e.ClassInShow = false;
                            });

                            // The command is enabled only while some entry has a class place, so
                            // when it is run through that check the list has at least one entry to
                            // build the message from.
                            var entry = Entries.First();
                            Messenger.Default.Send<ResultPlaceChanged>(new ResultPlaceChanged(
                                entry.Dog.Breed.BreedID,
                                entry.Dog.Gender,
                                entry.ClassID,
                                entry.Dog.Breed.GroupID,
                                entry.Class.BreedSectionID));
                        },

                        () =>
                        {
                            // Only class places enable the reset; other placing fields alone do
                            // not.
                            return Entries.Count(x => x.ClassPlaceNumber != 0) > 0;
                        }
                        );
                }
                return _resetCounterCommand;
            }
        }

        public bool HasChallengeWinner()
        {
            // True when a place-1 entry's class counts toward either challenge.
            return Entries.Where(x => (x.ClassPlaceNumber == 1) && (x.Class.IncludeInChallenge | x.Class.IncludeInNeuterChallenge)).Count() > 0;
        }

        public bool IsCompleted()
        {
            // An empty class counts as complete.
            if (Entries.Count == 0)
            {
                return true;
            }

            if (!Entries.HasWinner() && !Entries.HasAbsent())
            {
                return false;
            }

            return true;
        }

        private List<EntryResult> GetWinners()
        {
            return Entries.Where(x => x.ClassPlaceNumber == 1).ToList();
        }

        private List<EntryResult> GetAbsents()
        {
            return Entries.Where(x => x.IsAbsent).ToList();
        }

        public void Validate()
        {
            ClearErrors();

            var winners = GetWinners();
            var absents = GetAbsents();

            // Example: three entries with none placed and none absent add both errors.
            if (absents.Count == 0 && winners.Count == 0)
            {
                AddError("Class does not have any results.");
            }

            // Missing 1st place is reported unless every entry is absent; with three entries where
            // two are absent and one is unplaced, this error is added, while three absent entries
            // add none.
            if (winners.Count == 0 && absents.Count != Entries.Count)
            {
                AddError("Class does not have a 1st place.");
            }
        }
    }
}
