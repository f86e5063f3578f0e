using System.Collections.Generic;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    /// <summary>
    /// One item of the results list: a breed, a group's specials (BreedID -1) or a special class
    /// (BreedID = -ClassID), with what is still to be judged in it.
    /// </summary>
    public class BreedViewModel : NotifyPropertyBaseClass
    {
        private List<string> _breedErrors = new List<string>();

        public int BreedID { get; set; }
        public string BreedName { get; set; }
        public int BreedOrder { get; set; }
        public int GroupID { get; set; }
        public bool IsSpecialClass { get; set; }
        public int SpecialClassID { get; set; }
        public bool IsGroupSpecials { get; set; }

        /// <summary>
        /// A new list must be assigned for IsComplete to be announced again.
        /// </summary>
        public List<string> BreedErrors
        {
            get { return _breedErrors; }
            set
            {
                _breedErrors = value;
                RaisePropertyChanged(() => BreedErrors);
                RaisePropertyChanged(() => IsComplete);
            }
        }

        public bool IsComplete => BreedErrors.Count == 0;
    }
}
