/*
 * Holds one breed group's display data and its error state for results mode. Assigning GroupErrors
 * keeps IsComplete in step, and each raises its own change notice. BreedViewModelsWithErrors
 * derives the failing breeds from BreedList on demand.
 */
using GalaSoft.MvvmLight;
using ShowManager.Client.Messages;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class BreedGroupViewModel : NotifyPropertyBaseClass
    {
        public int BreedGroupID { get; set; }
        public int GroupNumber { get; set; }
        public string GroupName { get; set; }
        public int SequenceOrder { get; set; }
        public string ShortName { get; set; }
        public bool IsGeneralSpecials { get; set; }
        public bool IsSpecialClasses { get; set; }

        private bool _isComplete;

        public bool IsComplete
        {
            get { return _isComplete; }
            set
            {
                _isComplete = value;
                this.RaisePropertyChanged(() => this.IsComplete, false);
            }
        }

        private List<string> _groupErrors = new List<string>();

        /// <summary>
        /// A non-null list sets IsComplete to true only when the list is empty, so two errors give
        /// false. Assigning null leaves IsComplete as it was.
        /// </summary>
        public List<string> GroupErrors
        {
            get { return _groupErrors; }
            set
            {
                _groupErrors = value;
                this.RaisePropertyChanged(() => this.GroupErrors, false);
                if (_groupErrors != null)
                {
                    IsComplete = _groupErrors.Count == 0;
                }
            }
        }
        

        public List<BreedViewModel> BreedList { get; set; }

        /// <summary>
        /// This list is rebuilt on every read, so BreedList must be assigned first. It keeps only
        /// breeds whose BreedErrors has at least one item.
        /// </summary>
        public List<BreedViewModel> BreedViewModelsWithErrors
        {
            get
            {
                return BreedList.Where(b => b.BreedErrors.Any()).ToList();
            }
        }
    }
}
