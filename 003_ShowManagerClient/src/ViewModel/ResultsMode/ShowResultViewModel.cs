/*
 * Collects the per-section results for one show and flattens them into single lists for the view.
 * GroupHaveErrors is a flag that raises a change notification whenever callers set it.
 * GroupsWithErrors and the entry list are rebuilt from ShowSectionResultViewModelList on each
 * access.
 */
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class ShowResultViewModel : NotifyPropertyBaseClass
    {
        public string ShowDisplayName { get; set; }
        public List<ShowSectionResultViewModel> ShowSectionResultViewModelList { get; set; }

        private bool _groupHaveErrors;
        public bool GroupHaveErrors
        {
            get => _groupHaveErrors;
            set
            {
                _groupHaveErrors = value;
                RaisePropertyChanged(() => GroupHaveErrors, false);
            }
        }

        /// <summary>
        /// Only groups whose IsComplete is false are kept; a null section list makes this throw.
        /// </summary>
        public List<BreedGroupViewModel> GroupsWithErrors
            => ShowSectionResultViewModelList
                .SelectMany(g => g.GroupShowStatus.Where(x => !x.IsComplete))
                .ToList();

        public List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            return ShowSectionResultViewModelList.SelectMany(x => x.EntryResultListForGroup).ToList();
        }
    }
}
