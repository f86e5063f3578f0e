/*
 * Holds one breed's results as a list of section view models, along with the IDs and names of the
 * breeds before and after it, and offers commands to step to either neighbour. The commands do not
 * switch breed themselves. Each sets IsChangingBreed, which disables both commands, and sends a
 * ChangeBreedViewModelMessage with the current and target breed IDs for a listener to handle.
 * Dispose passes disposal down to every section.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class BreedResultViewModel : NotifyPropertyBaseClass, IDisposable
    {

        RelayCommand<int> _changePreviousBreedCommand;
        RelayCommand<int> _changeNextBreedCommand;

        public BreedResultViewModel()
        {
            BreedSectionResultList = new List<BreedSectionResultViewModel>();
        }

        public int BreedID { get; set; }
        public string BreedName { get; set; }

        public int? NextBreedID { get; set; }
        public string NextBreedName { get; set; }

        public int? PreviousBreedID { get; set; }
        public string PreviousBreedName { get; set; }

        /// <summary>
        /// A plain auto-property with no change notification; once either command runs, it makes
        /// both commands' can-execute checks return false.
        /// </summary>
        public bool IsChangingBreed { get; set; }

        public List<BreedSectionResultViewModel> BreedSectionResultList { get; set; }


        public List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            // Flattens the entries of all sections in list order; an empty section list gives an
            // empty list.
            return BreedSectionResultList.SelectMany(x => x.GetEntryViewModelList()).ToList();
        }

        public RelayCommand<int> ChangePreviousBreedCommand
        {
            get
            {
                if (_changePreviousBreedCommand == null)
                {
                    // The command parameter is the target breed ID, sent as BreedID beside the
                    // current one, and IsNext marks the direction.
                    _changePreviousBreedCommand = new RelayCommand<int>((exec) =>
                    {
                        IsChangingBreed = true;
                        Messenger.Default.Send<ChangeBreedViewModelMessage>(new ChangeBreedViewModelMessage() { CurrentBreedID = this.BreedID, BreedID = exec, IsNext=false });
                    },
                    (canExec) => { return !IsChangingBreed; });
                }
                return _changePreviousBreedCommand;
            }
        }

        public RelayCommand<int> ChangeNextBreedCommand
        {
            get
            {
                if (_changeNextBreedCommand == null)
                {
                    _changeNextBreedCommand = new RelayCommand<int>((exec) =>
                    {
                        IsChangingBreed = true;
                        Messenger.Default.Send<ChangeBreedViewModelMessage>(new ChangeBreedViewModelMessage() { CurrentBreedID = this.BreedID, BreedID = exec, IsNext = true });
                    },
                    (canExec) => { return !IsChangingBreed; });
                }
                return _changeNextBreedCommand;
            }
        }

        /// <summary>
        /// Disposes each section view model but leaves the list itself in place.
        /// </summary>
        public void Dispose()
        {
            foreach(var resultViewModel in BreedSectionResultList)
            {
                resultViewModel.Dispose();
            }
        }
    }
}
