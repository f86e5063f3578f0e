/*
 * Holds the dog and bitch results and the runoff model for one class of a breed; unlike the class
 * result page it offers no completeness check.
 */
using System.Collections.Generic;
using ShowManager.Catalogue.Data.Contracts;
using Class = ShowManager.Catalogue.Data.Contracts.Class;
using ShowManager.Client.Model;
using System.Linq;


namespace ShowManager.Client.ViewModel.ShowResults
{
    public class NeuterResultPageViewModel : NotifyPropertyBaseClass
    {
        private ClassRunoffModel _runoffModel;
        public NeuterResultPageViewModel(Class thisClass, int breedID)
        {
            TheClass = thisClass;

            BreedID = breedID;

            ClassName = thisClass.ClassName;
        }

        public Class TheClass { get; set; }

        public string ClassName { get; set; }

        public int BreedID { get; set; }

        /// <summary>
        /// Both result models must be assigned first; Union merges their entries and drops
        /// duplicates under EntryResult's equality.
        /// </summary>
        public List<EntryResult> GetEntries()
        {
            return DogResult.Entries.Union(BitchResult.Entries).ToList();
        }

        public ClassResultModel DogResult { get; set; }
        public ClassResultModel BitchResult { get; set; }

        public ClassRunoffModel ClassRunOffModel
        {
            get { return _runoffModel; }
            set { _runoffModel = value; }
        }
    }
}
