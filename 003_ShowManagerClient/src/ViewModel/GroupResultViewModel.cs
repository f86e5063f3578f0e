/*
 * Holds the group-judging state for one breed's entries. The winner and second place are written
 * into each entry's GroupPlaceNumber, and the breed seconds eligible for the runoff are rebuilt
 * whenever a winner is picked. The constructor restores places already stored on the entries,
 * builds one class runoff for each class that has in-breed entries, and subscribes to
 * best-of-breed changes, which clear both places. After construction, setting Winner or Second
 * broadcasts messages so that totals elsewhere are recalculated and group completion is checked
 * again. A navigation command relays save and next or previous breed requests through the
 * messenger.
 */
#region Using Statements
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Client.Reports;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Server.Data.Contracts;
using AutoMapper;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ShowManager.Client.ViewModel.ShowResults;
using Class = ShowManager.Catalogue.Data.Contracts.Class;

#endregion Using Statements

namespace ShowManager.Client.ViewModel
{
    public class GroupResultViewModel : NotifyPropertyBaseClass
    {
        /// <summary>
        /// Stays false until the constructor ends, so the places restored by SetWinners do not
        /// broadcast recalculation messages.
        /// </summary>
        private bool _hasLoaded;
        private ObservableCollection<EntryResult> _breedSeconds;
        private EntryResult _winner;
        private EntryResult _second;
        private List<GroupRunoffViewModel> _groupRunOffList = new List<GroupRunoffViewModel>();
         private RelayCommand<string> _navigationCommand;
        
        public GroupResultViewModel(int groupNumber, String breedName, List<EntryResult> thisGroupEntries, 
            List<Class> classList)
        {
            Title = breedName;
            GroupNumber = groupNumber;
            GroupBreedResults = thisGroupEntries;
            // Runs before _hasLoaded is set, so restoring stored places sends no messages.
            SetWinners();
            // Only classes with at least one in-breed entry get a runoff, so the runoff list can
            // be shorter than classList.
            classList.ForEach(c => {
                List<EntryResult> classResults = GroupBreedResults
                    .Where(x => x.ClassInBreed && x.ClassID == c.ClassID).ToList();
                if (classResults.Count > 0)
                {
                    GroupRunOffList.Add(new GroupRunoffViewModel(classResults, c, groupNumber));
                }
            });

            // A best-of-breed change for this group invalidates the group placings, so both places
            // are cleared; changes for other groups are ignored.
            Messenger.Default.Register<BOBResultPlaceChanged>(this, (x) => { OnResultPlaceChanged(x); });
            _hasLoaded = true;
        }


        /// <summary>
        /// True only when both places are set and no runoff reports itself incomplete; with no
        /// runoffs it depends on the two places alone.
        /// </summary>
        public Boolean IsGroupComplete
        {
            get {
                if(Winner == null || Second == null) 
                {
                    return false;
                }
                else
                {
                    return GroupRunOffList.Where(x => x.IsComplete == false).Count() == 0;
                }
            }

        }

        void OnResultPlaceChanged(BOBResultPlaceChanged x)
        {
            if (x.GroupID == GroupNumber)
            {
                this.Winner = null;
                this.Second = null;
            }
        }

        /// <summary>
        /// theSecond is read before Winner is assigned, because the Winner setter zeroes every
        /// other entry and clears Second, and assigning Second afterwards puts place 2 back. For
        /// example, with entries at places 1 and 2, setting Winner zeroes the place-2 entry, then
        /// setting Second raises it to 2 again. A place that no entry holds leaves that property as
        /// it was.
        /// </summary>
        public void SetWinners()
        {
            EntryResult theWinner = GroupBreedResults
                .Where(x => x.GroupPlaceNumber == 1)
                .FirstOrDefault();

            EntryResult theSecond = GroupBreedResults
                .Where(x => x.GroupPlaceNumber == 2)
                .FirstOrDefault();

            if (theWinner != null)
            {
                Winner = theWinner;
            }

            if (theSecond != null)
            {
                Second = theSecond;
            }

        }


        public Int32 GroupNumber { get; set; }
        public String Title { get; set; }

        public List<EntryResult> GroupBreedResults { get; set; }

        /// <summary>
        /// Recomputed on every read from the entries' breed places; entries whose class is not
        /// counted toward best of breed are excluded.
        /// </summary>
        public List<EntryResult> BreedWinners
        {
            get
            {
                return GroupBreedResults
                    .Where(x =>  x.BreedPlaceNumber == 1 && x.Class.IncludeInBestOfBreed)
                    .ToList();
            }
        }

        /// <summary>
        /// Created once and afterwards only cleared and refilled, so bindings to this instance keep
        /// seeing the updates.
        /// </summary>
        public ObservableCollection<EntryResult> BreedSeconds
        {
            get {
                if(_breedSeconds == null)
                {
                    _breedSeconds = new ObservableCollection<EntryResult>();
                }
                return _breedSeconds;
            }
        }

        /// <summary>
        /// Without a winner the collection is left empty. Union keeps a single copy of an entry
        /// found in both lists, judged by EntryResult's default equality.
        /// </summary>
        void SetBreedSeconds()
        {
            //Reset the Collection
            BreedSeconds.Clear();
            if (Winner != null)
            {
                //Breed winners of the other classes also count as seconds
                List<EntryResult> over12MonthWinners = BreedWinners
                    .Where(r => r.ClassID != Winner.ClassID)
                    .ToList();

                //Get all the breed second places of the winner's breed
                List<EntryResult> breedSeconds = GroupBreedResults.Where(x => x.BreedPlaceNumber == 2
                     && x.Dog.Breed.BreedID == Winner.Dog.Breed.BreedID && x.Class.IncludeInBestOfBreed).ToList();

                //Add them to the ObservableCollection
                over12MonthWinners.Union(breedSeconds).ToList().ForEach(x => { BreedSeconds.Add(x); });

            }
        }

        /// <summary>
        /// Assigning null clears every place. Assigning an entry makes it the only place 1, drops
        /// Second, and rebuilds BreedSeconds from the new winner's class and breed.
        /// </summary>
        public EntryResult Winner
        {
            get { return _winner; }
            set
            { 
                _winner = value;
                if(_winner != null)
                {
                    // Every other entry is reset to 0, so only the winner keeps place 1 and any
                    // earlier place 2 is cleared, with Second.
                    GroupBreedResults.Where(x => x.EventEntryID != _winner.EventEntryID).ToList().ForEach(x =>
                    {
                        x.GroupPlaceNumber = 0;
                    });

                    _winner.GroupPlaceNumber = 1;
                    // Second has to be chosen again after each new winner; its null branch leaves
                    // the new place 1 untouched.
                    this.Second = null;
                    SetBreedSeconds();
                    // Messages are sent only after construction; the section ID comes from the
                    // first entry's class.
                    if (_hasLoaded)
                    {
                        //Send a message to recalc big results
                        Messenger.Default.Send<BIGResultPlaceChanged>(new BIGResultPlaceChanged(GroupNumber, GroupBreedResults.First().Class.BreedSectionID));
                        // Check of group complete
                        Messenger.Default.Send<CheckIsGroupComplete>(new CheckIsGroupComplete(GroupNumber));
                    }
                }
                else
                {
                    //Reset the group results
                    this.GroupBreedResults.ForEach(x => { x.GroupPlaceNumber = 0; });
                    this.Second = null;

                }
                // IsSecondEnabled and IsClassRunOffEnabled derive from Winner and Second, so the
                // view is told to read them again.
                RaisePropertyChanged(() => IsSecondEnabled);
                RaisePropertyChanged(() => IsClassRunOffEnabled);
                RaisePropertyChanged(() => Winner);
            }

        }

        /// <summary>
        /// Entries already at place 1 are never reset here, so setting or clearing Second leaves
        /// the winner's place intact.
        /// </summary>
        public EntryResult Second
        {
            get { return _second; }
            set
            { 
                _second = value;
                if(_second != null)
                {
                    GroupBreedResults.Where(x => x.GroupPlaceNumber != 1 && (x.EventEntryID != _second.EventEntryID)).ToList().ForEach(x =>
                    {
                        x.GroupPlaceNumber = 0;
                    });
                    _second.GroupPlaceNumber = 2;
                    if (_hasLoaded)
                    {
                        //Send a message to recalc big results
                        Messenger.Default.Send<BIGResultPlaceChanged>(new BIGResultPlaceChanged(GroupNumber, GroupBreedResults.First().Class.BreedSectionID));
                        // Check of group complete
                        Messenger.Default.Send<CheckIsGroupComplete>(new CheckIsGroupComplete(GroupNumber));

                    }
                }
                else
                {
                    //reset all but first
                    GroupBreedResults.Where(x => x.GroupPlaceNumber != 1).ToList().ForEach(x =>
                    {
                        x.GroupPlaceNumber = 0;
                    });
                }
                RaisePropertyChanged(() => IsClassRunOffEnabled);
                RaisePropertyChanged(() => Second);
            }
        }

        /// <summary>
        /// A second place can be picked only once a winner exists, and class runoffs only once both
        /// places are set.
        /// </summary>
        public Boolean IsSecondEnabled
        {
            get { return this.Winner != null; }
        }

        public Boolean IsClassRunOffEnabled
        {
            get { return this.Winner != null && this.Second != null; }
        }

        public List<GroupRunoffViewModel> GroupRunOffList
        {
            get
            {
                return _groupRunOffList;
            }
            set
            {
                _groupRunOffList = value;
            }
        }

        /// <summary>
        /// Built on first read and reused afterwards. Unrecognised parameters do nothing. Save is
        /// allowed only while some entry reports IsDirty, and every other parameter is always
        /// executable.
        /// </summary>
        public RelayCommand<String> NavigationCommand
        {
            get
            {


                if (_navigationCommand == null)
                {
                    _navigationCommand = new RelayCommand<String>((exec) =>
                    {
                        if (exec == "SaveChanges")
                        {
                            Messenger.Default.Send<ExecuteCommandMessage>(new ExecuteCommandMessage() { CommandName = "SaveEntryResults" });
                        }
                        else if (exec == "Next")
                        {
                            Messenger.Default.Send<ChangeBreedMessage>(new ChangeBreedMessage() { NextBreed = true });
                        }
                        else if (exec == "Previous")
                        {
                            Messenger.Default.Send<ChangeBreedMessage>(new ChangeBreedMessage() { NextBreed = false });
                        }
                    }, (canExec) =>
                    {
                        if (canExec == "SaveChanges")
                            return this.GroupBreedResults.Where(x => x.IsDirty == true).Count() > 0;
                        else
                            return true;
                    });
                }
                return _navigationCommand;
            }
        }

    }
}
