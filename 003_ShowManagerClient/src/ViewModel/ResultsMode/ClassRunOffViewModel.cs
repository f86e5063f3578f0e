/*
 * Tracks the single run-off winner of one class within a breed section, chosen from WinnerList.
 * Assigning Winner resets the placing flags of any other entry marked ClassInBreed and marks the
 * new winner. It then raises the change notification and sends a place-changed message followed by
 * a save message for the breed. SetWinner changes only the field and the notification. IsComplete
 * and the clear command both depend on whether a winner is set.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class ClassRunOffViewModel : NotifyPropertyBaseClass
    {

        ObservableCollection<CatalogueEntryViewModel> _winnerList;
        CatalogueEntryViewModel _winner;
        RelayCommand _clearPlacingCommand;

        /// <summary>
        /// Only the two IDs are set here; ClassID, ClassName and SequenceOrder keep their defaults
        /// until assigned.
        /// </summary>
        public ClassRunOffViewModel(int breedID, int breedSectionID)
        {
            BreedID = breedID;
            BreedSectionID = breedSectionID;
        }

        /// <summary>
        /// Reads the winner's ClassInBreedAutomatic flag and is false with no winner; the Winner
        /// setter raises no notification for it.
        /// </summary>
        public bool IsAutomatic { get { if (_winner == null) { return false; } return _winner.CatalogueEntryResultViewModel.ClassInBreedAutomatic; } }

        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public int ClassID { get; set; }
        public int SequenceOrder { get; set; }
        public string ClassName { get; set; }

        public CatalogueEntryViewModel Winner 
        { 
            get
            {
                return _winner;
            }
            set
            {
                // Only other entries already marked ClassInBreed are reset, and their group, show
                // and automatic flags are cleared with it, so no higher placing outlives the lost
                // win. The same winner again keeps its flags.
                WinnerList.Where(x=>x.CatalogueEntryResultViewModel.ClassInBreed && x != value).ToList().ForEach(x=>{ x.CatalogueEntryResultViewModel.ClassInBreed = false;
                                                                                                        x.CatalogueEntryResultViewModel.ClassInGroup = false;
                                                                                                        x.CatalogueEntryResultViewModel.ClassInShow = false;
                                                                                                        x.CatalogueEntryResultViewModel.ClassInBreedAutomatic= false;
                                                                                                        x.CatalogueEntryResultViewModel.ClassInGroupAutomatic = false;
                                                                                                        x.CatalogueEntryResultViewModel.ClassInShowAutomatic = false; } );

                // Stored only after the reset. For example, with A marked ClassInBreed and
                // ClassInGroup, setting B clears every flag on A and sets B's ClassInBreed.
                // Setting null clears A and marks nobody.
                _winner = value;

                // Only ClassInBreed is set; the automatic flags of the winner are left as they are.
                if (_winner!=null) { _winner.CatalogueEntryResultViewModel.ClassInBreed = true;}

                RaisePropertyChanged(() => Winner);
                // The place-changed message goes out first, then a save message carrying false and
                // this breed's ID.
                Messenger.Default.Send<ClassRunOffPlaceChangedMessage>(new ClassRunOffPlaceChangedMessage(this.BreedSectionID, this.BreedID));
                Messenger.Default.Send<SaveChangesMessage>(new SaveChangesMessage(false) { BreedID=this.BreedID });
            }
        }

        public ObservableCollection<CatalogueEntryViewModel> WinnerList 
        { 
            get
            {
                // Created lazily, so reads never return null; assigning null through the setter
                // yields a fresh empty list on the next read.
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

        /// <summary>
        /// Sets the field and shows it, with no flag changes or messages, unlike assigning Winner.
        /// </summary>
        public void SetWinner(CatalogueEntryViewModel winner)
        {
            _winner = winner;
            RaisePropertyChanged(() => Winner);
        }

        /// <summary>
        /// True once any winner is set; no change notification is raised for it.
        /// </summary>
        public bool IsComplete { get { return Winner != null; } }

        public RelayCommand ClearRunOffPlacingCommand
        {
            get
            {
                if (_clearPlacingCommand == null)
                {
                    // Clearing goes through the Winner setter, so it resets every entry marked
                    // ClassInBreed and sends both messages. The command is enabled only while a
                    // winner exists.
                    _clearPlacingCommand = new RelayCommand(()=> 
                    {
                        Winner = null;                          
                    }, () => { return Winner != null; });
                }
                return _clearPlacingCommand;
            }
        }

    }
}
