/*
 * Builds one results page for a breed: the breed's entries are split by class and by gender into
 * class pages, then pooled into dog and bitch challenge view models and a best-of-breed view
 * model. Those three are created lazily on first read and cached, so their first read must come
 * after the class pages exist. The page listens on the default messenger for placement changes in
 * its own breed to refresh challenge visibility and the completeness flag. Its navigation command
 * forwards save and breed-change requests as messages.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Client.ViewModel.ShowResults;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Class = ShowManager.Catalogue.Data.Contracts.Class;

namespace ShowManager.Client.ViewModel
{
    public class BreedResultPageViewModel : NotifyPropertyBaseClass
    {
        private string _breedName;
        private List<ClassResultPageViewModel> _classResultsList;
        private BreedGenderResultViewModel _dogChallenge;
        private BreedGenderResultViewModel _bitchChallenge;
        private BestOfBreedResultViewModel _bob;
        private RelayCommand<string> _navigationCommand;

        public List<EntryResult> ThisBreedEntryResults { get; set; }
        public int BreedID { get; set; }

        /// <summary>
        /// For each class, entries are split by Dog.Gender, with true going to the dog side, and a
        /// class with no entry of either gender gets no page. Example: class 3 with two dogs and no
        /// bitches yields one page whose DogResult has two entries and HasEntries true, and whose
        /// BitchResult is empty with HasEntries false. Each page also gets a run-off model over
        /// both genders' entries.
        /// </summary>
        public BreedResultPageViewModel(Model.Breed breed, List<EntryResult> entries, List<Class> classList)
        {
            BreedID = breed.BreedID;
            _breedName = breed.BreedName;
            ThisBreedEntryResults = entries;

            classList.ForEach(thisClass =>
                              {
                                  List<EntryResult> dogResults = entries.Where(x => x.Dog.Gender && x.Class.ClassID == thisClass.ClassID).ToList();
                                  List<EntryResult> bitchResults = entries.Where(x => !x.Dog.Gender && x.Class.ClassID == thisClass.ClassID).ToList();

                                  if (bitchResults.Count > 0 || dogResults.Count > 0)
                                  {
                                      var classPageViewModel = new ClassResultPageViewModel(thisClass, BreedID);
                                      ClassResultsList.Add(classPageViewModel);
                                      
                                      var dogModel = new ClassResultModel
                                                     {
                                                         ClassNumber = thisClass.ClassNumber,
                                                         ClassName = thisClass.ClassName,
                                                         Entries = dogResults,
                                                         HasEntries = dogResults.Count > 0
                                                     };
                                      classPageViewModel.DogResult = dogModel;

                                      var bitchModel = new ClassResultModel
                                                       {
                                                           ClassNumber = thisClass.ClassNumber,
                                                           ClassName = thisClass.ClassName,
                                                           Entries = bitchResults,
                                                           HasEntries = bitchResults.Count > 0
                                                       };

                                      classPageViewModel.BitchResult = bitchModel;
                                      classPageViewModel.ClassRunOffModel = new ClassRunoffModel(dogModel.Entries, bitchModel.Entries, thisClass, BreedID);
                                  }
                              });

            RegisterListeners();
            // These calls are the first reads of DogChallenge and BitchChallenge, which pool
            // entries from ClassResultsList and cache the result; they must stay after the loop,
            // or the challenges would be built from an empty list.
            SetChallengeVisible(true);
            SetChallengeVisible(false);
            if (BestOfBreed.IsComplete) { }
        }
        public void RegisterListeners()
        {
            // Messages come from the shared default messenger, so every breed page receives every
            // ResultPlaceChanged and filters by BreedID itself.
            Messenger.Default.Register<ResultPlaceChanged>(this, x =>
                                                                 {
                                                                     OnResultPlaceChanged(x);
                                                                 });
        }
        /// <summary>
        /// True only when every class page, both challenges and best of breed report complete; with
        /// no class pages, the result rests on the challenges and best of breed alone.
        /// </summary>
        public bool IsBreedComplete
        {
            get
            {
                if(ClassResultsList.Where(x => x.IsComplete == false).Count() > 0 )
                {
                    return false;
                }
                if (DogChallenge.IsComplete ==false || BitchChallenge.IsComplete == false)
                {
                    return false;
                }
                if (BestOfBreed.IsComplete == false)
                {
                    return false;
                }

                return true;
            }
        }
        private void OnResultPlaceChanged(ResultPlaceChanged resultChanged)
        {
            if (resultChanged.BreedID == BreedID)
            {
                // Only the gender named in the message is recomputed; the other side's visibility
                // is left as it was.
                SetChallengeVisible(resultChanged.Gender);
                RaisePropertyChanged(() => IsBreedComplete);
            }
        }

        /// <summary>
        /// A challenge is shown when at least one class page has a challenge winner on that side,
        /// otherwise it is Hidden, which keeps its layout space. Example: classes 1 and 2, with a
        /// dog challenge winner only in class 2, make the dog challenge Visible.
        /// </summary>
        private void SetChallengeVisible(bool gender)
        {
            if (gender)
                DogChallenge.ChallengeVisibility = ClassResultsList.Where(x => x.DogResult.HasChallengeWinner()).Count() > 0 ? Visibility.Visible : Visibility.Hidden;
            else
                BitchChallenge.ChallengeVisibility = ClassResultsList.Where(x => x.BitchResult.HasChallengeWinner()).Count() > 0 ? Visibility.Visible : Visibility.Hidden;
        }

        public string BreedName => _breedName;
        /// <summary>
        /// Created on first read by assigning through the null-coalescing operator, so it is never
        /// null.
        /// </summary>
        public List<ClassResultPageViewModel> ClassResultsList => _classResultsList = _classResultsList ?? new List<ClassResultPageViewModel>();
        public BreedGenderResultViewModel DogChallenge
        {
            get
            {
                if (_dogChallenge == null)
                {
                    List<EntryResult> dogResults = ClassResultsList.SelectMany(x => x.DogResult.Entries).ToList();
                    _dogChallenge = new BreedGenderResultViewModel(dogResults, BreedID, true, "Dog");
                }
                return _dogChallenge;
            }
            set { _dogChallenge = value; }
        }

        public BreedGenderResultViewModel BitchChallenge
        {
            get
            {
                if (_bitchChallenge == null)
                {
                    List<EntryResult> bitchResults = ClassResultsList.SelectMany(x => x.BitchResult.Entries).ToList();
                    _bitchChallenge = new BreedGenderResultViewModel(bitchResults, BreedID, false, "Bitch");
                }
                return _bitchChallenge;
            }
            set { _bitchChallenge = value; }
        }

        /// <summary>
        /// Built from all entries passed to the constructor rather than from the class pages'
        /// pooled lists.
        /// </summary>
        public BestOfBreedResultViewModel BestOfBreed
        {
            get
            {
                if (_bob == null)
                {
                    _bob = new BestOfBreedResultViewModel(ThisBreedEntryResults, BreedID);
                }
                return _bob;
            }
            set { _bob = value; }
        }

        public RelayCommand<string> NavigationCommand
        {
            get
            {
                if (_navigationCommand == null)
                {
                    _navigationCommand = new RelayCommand<string>(exec => SelectCommand(exec),
                                                                  canExec => CanSelectCommand(canExec));
                }
                return _navigationCommand;
            }
        }

        #region Commands
        /// <summary>
        /// Nothing is saved or navigated here: each case sends a message for a listener elsewhere
        /// to act on, and unknown parameters do nothing.
        /// </summary>
        private void SelectCommand(string exec)
        {
            switch (exec)
            {
                case "SaveChanges":
                    Messenger.Default.Send(new ExecuteCommandMessage { CommandName = "SaveEntryResults" });
                    break;

                case "Next":
                    Messenger.Default.Send(new ChangeBreedMessage { NextBreed = true });
                    break;

                case "Previous":
                    Messenger.Default.Send(new ChangeBreedMessage { NextBreed = false });
                    break;
            }
        }

        /// <summary>
        /// SaveChanges is enabled only while at least one entry of this breed is dirty; every other
        /// parameter is always allowed.
        /// </summary>
        private bool CanSelectCommand(string canExec)
        {
            switch (canExec)
            {
                case "SaveChanges":
                     return ThisBreedEntryResults.Where(x => x.IsDirty).Count() > 0;
            }
            return true;
        }
        #endregion


    }
}
