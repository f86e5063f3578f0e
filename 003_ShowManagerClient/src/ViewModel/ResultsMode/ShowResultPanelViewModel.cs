/*
 * Gathers the result panels of each breed section in one show and flattens them into two lists:
 * the breed groups not yet complete across all sections, and the catalogue entries from every
 * section. Only GroupHaveErrors notifies the view when it changes.
 */
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class ShowResultPanelViewModel : NotifyPropertyBaseClass
    {
        private bool _groupHaveErrors;

        public string ShowDisplayName { get; set; }

        public List<ShowSectionResultPanelViewModel> ShowSectionResultViewModelList { get; set; }

        public bool GroupHaveErrors
        {
            get => _groupHaveErrors;
            set
            {
                _groupHaveErrors = value;
                RaisePropertyChanged(() => GroupHaveErrors);
            }
        }

        /// <summary>
        /// Rebuilt on every read and never raises a change notification. Sections keep their list
        /// order, and each section's groups keep theirs.
        /// </summary>
        public List<BreedGroupViewModel> GroupsWithErrors => ShowSectionResultViewModelList
            .SelectMany(g => g.GroupShowStatus.Where(x => !x.IsComplete))
            .ToList();

        public List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            return ShowSectionResultViewModelList.SelectMany(x => x.EntryResultListForGroup).ToList();
        }
    }
}
