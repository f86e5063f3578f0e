/*
 * Tracks the runoff among the winners of one class within one breed, over both genders merged. The
 * chosen entry is marked with ClassInBreed, and every assignment of Winner asks for the breed's
 * completeness to be checked again. Listeners for class placing changes and best-of-breed placing
 * changes reset the choice. They can then pick a winner automatically and lock editing when only
 * one outcome is possible.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Catalogue.Data.Contracts;
using Class = ShowManager.Catalogue.Data.Contracts.Class;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class ClassRunoffModel : NotifyPropertyBaseClass
    {
        public bool IsSingleGender { get; set; }
        public Class TheClass { get; set; }
        public string ClassName { get; set; }

        private List<EntryResult> _breedClassResults;
        private ObservableCollection<EntryResult> _classWinners;
        private EntryResult _winner;

        /// <summary>
        /// Private auto-properties that filter incoming messages to this breed and class.
        /// </summary>
        private int _breedID { get; set; }
        private int _classID { get; set; }

        private bool _canEdit = true;
        public bool CanEdit
        {
            get { return _canEdit; }
            set { SetPropertyField(() => CanEdit, ref _canEdit, value); }
        }

        public ClassRunoffModel(List<EntryResult> maleResults, List<EntryResult> femaleResults, Class thisClass, int breedID)
        {
            _breedClassResults = maleResults.Union(femaleResults).ToList();
            TheClass = thisClass;
            _breedID = breedID;
            _classID = thisClass.ClassID;
            ClassName = thisClass.ClassName;
            // SetWinners runs before the listeners are registered, so a restored ClassInBreed flag
            // is picked up without any message handling.
            SetWinners();
            RegisterListeners();

            // The single-gender case holds when either list is empty. With one gender, the class
            // first place decides the runoff by itself.
            if (maleResults.Count == 0 | femaleResults.Count == 0)
            {
                IsSingleGender = true;
            }
        }

        public bool IsComplete
        {
            get
            {
                // With no entries in this class for the breed, there is nothing to decide, so the
                // runoff counts as complete.
                if(_breedClassResults.Count == 0)
                {
                    return true;
                }
                return Winner != null ? true : false;
            }
        }

        public void RegisterListeners()
        {
            //update whenever we set a winner for this breed and class
            Messenger.Default.Register<ResultPlaceChanged>(this, x =>
            {
                OnResultPlaceChanged(x);
            });

            Messenger.Default.Register<BOBResultPlaceChanged>(this, x =>
            {
                OnBOBResultPlaceChanged(x);
            });
        }

        private void OnBOBResultPlaceChanged(BOBResultPlaceChanged x)
        {
            // A best-of-breed result that came from this class fixes the runoff. Breed place 1 is
            // preferred, then breed place 2, and editing is locked when either exists.
            if (x.BreedID == _breedID && x.ClassID == _classID)
            {
                // Setting Winner to null does not clear any ClassInBreed flag. It only forgets the
                // choice and sends a completeness check.
                Winner = null;
                CanEdit = true;
                SetClassWinners();

                EntryResult firstWinner = _breedClassResults.Where(g => g.BreedPlaceNumber == 1).FirstOrDefault();
                
                if (firstWinner != null)
                {
                    Winner = firstWinner;
                    CanEdit = false;
                }
                else
                {
                    EntryResult secondWinner = _breedClassResults.Where(g => g.BreedPlaceNumber == 2).FirstOrDefault();
                    if (secondWinner != null)
                    {
                        Winner = secondWinner;
                        CanEdit = false;
                    }
                }
            }
        }

        private void OnResultPlaceChanged(ResultPlaceChanged x)
        {
            if (x.BreedID == _breedID && x.ClassID == _classID)
            {
                // The choice is reset before any automatic pick, so Winner is assigned twice here
                // and sends two completeness checks.
                Winner = null;
                CanEdit = true;
                SetClassWinners();


                if (IsSingleGender)
                {
                    EntryResult firstWinner = _breedClassResults.Where(g => g.ClassPlaceNumber == 1).FirstOrDefault();
                    if (firstWinner != null)
                    {
                        Winner = firstWinner;
                        CanEdit = false;
                    }
                }
                else
                {
                    // When the gender named in the message has no present entries, the other
                    // gender's present class winner is taken, because no runoff is possible.
                    // Otherwise the choice stays open with editing allowed.
                    if (_breedClassResults.Where(g => g.Dog.Gender == x.Gender && g.IsAbsent == false).Count() == 0)
                    {
                        EntryResult genderWinner = _breedClassResults.Where(g => g.Dog.Gender != x.Gender && g.IsAbsent == false && g.ClassPlaceNumber == 1).FirstOrDefault();
                        if (genderWinner != null)
                        {
                            Winner = genderWinner;
                            CanEdit = false;
                        }
                    }
                }
            }
        }

        private void SetClassWinners()
        {
            ClassWinners.Clear();
            // Every entry with class place 1 is listed, at most one per gender in the usual case,
            // and these are the candidates offered for the runoff.
            _breedClassResults.Where(x => x.ClassPlaceNumber == 1).ToList().ForEach(x =>
            {
                ClassWinners.Add(x);
            });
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

        public void SetWinners()
        {
            SetClassWinners();
            // Takes the first entry already flagged ClassInBreed. If none is flagged, Winner is
            // left unset and no completeness check is sent.
            EntryResult firstWinner = _breedClassResults.Where(x => x.ClassInBreed).FirstOrDefault();

            if (firstWinner != null)
            {
                Winner = firstWinner;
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

                if (_winner != null)
                {
                    // Only one entry holds ClassInBreed at a time. All flags are cleared before
                    // the new winner is marked.
                    _breedClassResults.ForEach(x =>
                    {
                        x.ClassInBreed = false;
                    });
                    _winner.ClassInBreed = true;
                }
                RaisePropertyChanged(() => Winner);
                //check if breed is complete
                Messenger.Default.Send<CheckIsBreedComplete>(new CheckIsBreedComplete(_breedID));
            }
        }
    }
}
