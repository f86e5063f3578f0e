/*
 * Chooses the single entry that represents one class in a group runoff, using the ClassInGroup
 * flag on the shared class-winner list as the stored choice. The constructor restores any saved
 * choice and locks editing, and _hasLoaded keeps that restore from sending CheckIsGroupComplete.
 * Later changes to Winner rewrite the flags and send CheckIsGroupComplete for the group.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using Class = ShowManager.Catalogue.Data.Contracts.Class;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using System.Linq;
using System.Linq.Expressions;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class GroupRunoffViewModel : NotifyPropertyBaseClass
    {
        private bool _hasLoaded;
        private List<EntryResult> _breedClassWinners;
        private EntryResult _winner;
        /// <summary>
        /// Fixed at construction; these pick the group and class that this runoff answers for.
        /// </summary>
        private int _groupNumber { get; set; }
        private int _classID { get; set; }
        /// <summary>
        /// Starts true; restoring a saved or forced winner sets it false.
        /// </summary>
        private bool _canEdit = true;

        public GroupRunoffViewModel(List<EntryResult> classWinners, Class thisClass, int groupNumber)
        {
            _breedClassWinners = classWinners;
            TheClass = thisClass;
            _groupNumber = groupNumber;
            _classID = thisClass.ClassID;
            ClassName = thisClass.ClassBasicName;

            SetWinners();
            RegisterListeners();
            _hasLoaded = true;
        }
        public Class TheClass { get; set; }

        public string ClassName { get; set; }

        public bool CanEdit
        {
            get { return _canEdit; }
            set
            {
                SetPropertyField(() => CanEdit, ref _canEdit, value);
            }
        }

        public void RegisterListeners()
        {
        }

        /// <summary>
        /// For its own group only, clears the choice, then takes this class's entry placed first in
        /// group, else the one placed second, and locks editing; if neither exists the winner stays
        /// empty and editable.
        /// </summary>
        private void OnBestInGroupResultPlaceChanged(BIGResultPlaceChanged x)
        {
            if (x.GroupNumber == _groupNumber)
            {
                Winner = null;
                CanEdit = true;

                var classInGroup = _breedClassWinners.Where(g => g.GroupPlaceNumber == 1 && g.ClassID == _classID)
                    .FirstOrDefault();
                if (classInGroup != null)
                {
                    Winner = classInGroup;
                    CanEdit = false;
                    return;
                }

                var reserveInGroup = _breedClassWinners.Where(g => g.GroupPlaceNumber == 2 && g.ClassID == _classID)
                    .FirstOrDefault();

                if (reserveInGroup != null)
                {
                    Winner = reserveInGroup;
                    CanEdit = false;
                }
            }
        }

        public List<EntryResult> BreedClassWinners => _breedClassWinners;

        public void SetWinners()
        {
            // Restores the earlier choice from ClassInGroup; with none flagged the winner stays
            // null and editing stays open.
            var classInGroup = _breedClassWinners.Where(x => x.ClassInGroup).FirstOrDefault();

            if (classInGroup != null)
            {
                Winner = classInGroup;
                CanEdit = false;
            }
        }

        public EntryResult Winner
        {
            get { return _winner; }
            set
            {
                _winner = value;
                if (_winner != null)
                {
                    // Compares by EventEntryID so exactly the chosen entry keeps ClassInGroup
                    // true.
                    _breedClassWinners
                        .Where(x => x.EventEntryID != _winner.EventEntryID)
                        .ToList()
                        .ForEach(x => x.ClassInGroup = false);
                    _winner.ClassInGroup = true;
                }
                else
                {
                    // A null winner clears the flag on every entry.
                    _breedClassWinners.ForEach(x => x.ClassInGroup = false);
                }
                RaisePropertyChanged(() => Winner);

                if (_hasLoaded)
                {
                    Messenger.Default.Send(new CheckIsGroupComplete(_groupNumber));
                }
            }
        }

        /// <summary>
        /// Complete once any entry is chosen as winner.
        /// </summary>
        public bool IsComplete => Winner != null;
    }
}
