/*
 * Aggregates a group's sections by flattening the section list into one list of breeds with errors
 * and one list of catalogue entries, and exposes a breed-error flag that raises change
 * notification when set.
 */
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class GroupResultViewModel : NotifyPropertyBaseClass
    {
        public string GroupDisplayName { get; set; }

        public int BreedGroupID { get; set; }

        public List<GroupSectionResultViewModel> GroupSectionResultViewModelList { get; set; }

        private bool _breedsHaveErrors;

        public bool BreedsHaveErrors
        {
            get
            {
                return _breedsHaveErrors;
            }

            set
            {
                _breedsHaveErrors = value;
                base.RaisePropertyChanged(() => BreedsHaveErrors);
            }
        }

        public List<BreedViewModel> BreedsWithErrors
        {
            get
            {
                // This is recomputed on every read. A breed counts when its BreedErrors sequence
                // has at least one item, and results keep section order.
                return GroupSectionResultViewModelList.SelectMany(g => g.BreedGroupStatus.Where(x => x.BreedErrors.Count() > 0)).ToList();
            }
        }

        public List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            return GroupSectionResultViewModelList.SelectMany(x => x.EntryResultListForGroup).ToList();
        }
    }
}
