/*
 * Groups the section panels of one breed group for the results screen and flattens them.
 * BreedsWithErrors gathers the breeds reporting errors across all sections, and
 * GetEntryViewModelList gathers the entries of every section. BreedsHaveErrors is a separately set
 * flag with a change notice, not derived from that list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class GroupResultPanelViewModel : NotifyPropertyBaseClass
    {
        public string GroupDisplayName { get; set; }
        public int BreedGroupID { get; set; }

        public List<GroupSectionResultPanelViewModel> GroupSectionResultViewModelList { get; set; }

        private bool _breedsHaveErrors;
        public bool BreedsHaveErrors
        {
            get { return _breedsHaveErrors; }
            set
            {
                _breedsHaveErrors = value;
                this.RaisePropertyChanged(() => this.BreedsHaveErrors, false);
            }
        }

        /// <summary>
        /// Built fresh on each read, in section order, so GroupSectionResultViewModelList must be
        /// set first. A breed counts when its BreedErrors has one or more items.
        /// </summary>
        public List<BreedViewModel> BreedsWithErrors
        {
            get
            {
                return this.GroupSectionResultViewModelList
                    .SelectMany(g => g.BreedGroupStatus.Where(x => x.BreedErrors.Count() > 0))
                    .ToList();
            }
        }

        /// <summary>
        /// Returns a new list on each call, joining the sections' entries in section order.
        /// </summary>
        public List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            return this.GroupSectionResultViewModelList
                .SelectMany(x => x.EntryResultListForGroup)
                .ToList();
        }
    }
}
