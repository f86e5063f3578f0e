/*
 * Runs the class-in-show run-off for one class within a breed section. GroupClassWinners holds the
 * candidates, and Winner is whichever of them carries the ClassInShow flag. Setting Winner clears
 * that flag on every other candidate, flags the new winner, and broadcasts a place-changed message
 * and a save request; the section panel listens for the first to recheck run-off completion.
 * SetWinnerForResult goes through the setter, while SetWinnerForLoad assigns the field directly,
 * so loading sends no messages and changes no flags. WinnerList is a display copy of the
 * candidates with flagged entries first, rebuilt by FillWinnerList.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class ShowSpecialsRunOffViewModel : NotifyPropertyBaseClass
    {
        #region declarations

        private CatalogueEntryViewModel _winner;
        private ObservableCollection<CatalogueEntryViewModel> _winnerList;
        private RelayCommand _clearPlacingCommand;
        private RelayCommand<CatalogueEntryViewModel> _setWinnerCommand;

        #endregion

        #region ctor

        public ShowSpecialsRunOffViewModel(int breedSectionID, int classID)
        {
            BreedSectionID = breedSectionID;
            ClassID = classID;
            // A status change elsewhere can alter candidates' ShowClassResultStatusID, so
            // IsComplete is re-announced to the view.
            Messenger.Default.Register<SaveChangesMessageFromStatusChange>(this,
                r => OnSaveChangesMessageFromStatusChange(r));
        }

        private void OnSaveChangesMessageFromStatusChange(SaveChangesMessageFromStatusChange r)
        {
            RaisePropertyChanged(() => IsComplete);
        }

        #endregion

        #region properties

        /// <summary>
        /// The setter only resets flags on entries in this list, so the winner is expected to be
        /// one of them.
        /// </summary>
        public List<CatalogueEntryViewModel> GroupClassWinners { get; set; } = new List<CatalogueEntryViewModel>();

        public int BreedSectionID { get; set; }

        public int ClassID { get; set; }

        public int SequenceOrder { get; set; }

        public string ClassName { get; set; }

        public string ClassSpecialsName { get; set; }

        public bool ExcludeFromSpecials { get; set; }


        /// <summary>
        /// Assigning null clears every candidate's class-in-show flags and leaves the run-off
        /// without a winner.
        /// </summary>
        public CatalogueEntryViewModel Winner
        {
            get => _winner;
            set
            {
                // The automatic flag is read before the clearing loop because, if the new value is
                // itself a flagged candidate, the loop would reset its ClassInShowAutomatic to
                // false.
                bool automatic = false;
                if (value != null)
                {
                    if (value.CatalogueEntryResultViewModel.ClassInShowAutomatic)
                    {
                        automatic = true;
                    }
                }

                GroupClassWinners.Where(x => x.CatalogueEntryResultViewModel.ClassInShow).ToList().ForEach(x =>
                {
                    x.CatalogueEntryResultViewModel.ClassInShow = false;
                    x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false;
                });

                _winner = value;
                if (_winner != null)
                {
                    _winner.CatalogueEntryResultViewModel.ClassInShow = true;
                    _winner.CatalogueEntryResultViewModel.ClassInShowAutomatic = automatic;
                }

                RaisePropertyChanged(() => Winner);
                RaisePropertyChanged(() => IsAutomatic);
                // The section panel listening for this message rechecks its IsClassResultComplete.
                Messenger.Default.Send(new ShowClassRunOffPlaceChangedMessage(this.BreedSectionID));
                Messenger.Default.Send(new SaveChangesMessage(false));
            }
        }


        /// <summary>
        /// the catalogue entry for the group winner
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
            set => _winnerList = value;

        }

        /// <summary>
        /// used in the view to determine if to visible the group is complete ie all entries set and one winner selected 
        /// </summary>
        public bool IsComplete
        {
            get
            {

                if (this.Winner != null)
                {
                    return true;
                }

                if (!GroupClassWinners.Any())
                {
                    return true;
                }

                if (GroupClassWinners.Any(x => x.CatalogueEntryResultViewModel.ShowClassResultStatusID == 0))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// used to enable the clear button if no entry set to yes
        /// </summary>
        public bool IsAutomatic
        {
            get
            {
                if (Winner == null)
                {
                    return false;
                }

                return Winner.CatalogueEntryResultViewModel.ClassInShowAutomatic;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// used to show the status of the towards the winner in show race run off
        /// </summary>
        public void SetWinnerForResult()
        {
            this.Winner = GroupClassWinners.Where(x => x.CatalogueEntryResultViewModel.ClassInShow == true).FirstOrDefault();
            FillWinnerList();
        }

        /// <summary>
        /// used to show the status of the towards the winner in show race run off
        /// </summary>
        public void SetWinnerForLoad()
        {
            _winner = GroupClassWinners.Where(x => x.CatalogueEntryResultViewModel.ClassInShow == true).FirstOrDefault();
            FillWinnerList();
        }

        public RelayCommand ClearRunOffPlacingCommand
        {
            get
            {
                if (_clearPlacingCommand == null)
                {
                    // Assigning null through the setter clears every candidate's class-in-show
                    // flags before the list is rebuilt.
                    _clearPlacingCommand = new RelayCommand(() =>
                        {
                            this.Winner = null;
                            FillWinnerList();
                        },
                        () => Winner != null);
                }

                return _clearPlacingCommand;
            }
        }

        public RelayCommand<CatalogueEntryViewModel> SetWinnerCommand
        {
            get
            {
                if (_setWinnerCommand == null)
                {
                    // Enabled only while no winner is set and the chosen entry has no positive
                    // class result status, so changing the winner means clearing it first.
                    _setWinnerCommand = new RelayCommand<CatalogueEntryViewModel>(x =>
                        {
                            this.Winner = x;
                            FillWinnerList();
                        },
                        x => (x == null || x.CatalogueEntryResultViewModel.ShowClassResultStatusID <= 0) &&
                            this.Winner == null);
                }

                return _setWinnerCommand;
            }
        }

        /// <summary>
        /// OrderByDescending on the flag puts flagged candidates first; because the sort is stable,
        /// the others keep their GroupClassWinners order.
        /// </summary>
        public void FillWinnerList()
        {
            this.WinnerList.Clear();

            var entryList = GroupClassWinners.OrderByDescending(er => er.CatalogueEntryResultViewModel.ClassInShow).ToList();

            entryList.ForEach(x =>
            {
                WinnerList.Add(x);
            });

            RaisePropertyChanged(() => IsComplete);
        }


        #endregion

    }
}
