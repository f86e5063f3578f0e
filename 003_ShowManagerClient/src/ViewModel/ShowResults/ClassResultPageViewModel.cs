/*
 * Groups the dog and bitch results and the runoff for one class of a breed, reporting the class
 * complete only when all three are.
 */
using System.Collections.Generic;
using ShowManager.Catalogue.Data.Contracts;
using Class = ShowManager.Catalogue.Data.Contracts.Class;
using ShowManager.Client.Model;
using System.Linq;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class ClassResultPageViewModel : NotifyPropertyBaseClass
    {
        private ClassRunoffModel _runoffModel;
        public ClassResultPageViewModel(Class thisClass, int breedID)
        {
            TheClass = thisClass;
            BreedID = breedID;

            ClassName = thisClass.ClassName;
        }

        public Class TheClass { get; set; }

        public string ClassName { get; set; }

        public int BreedID { get; set; }

        /// <summary>
        /// Union joins both genders' entries and drops duplicates under EntryResult's equality.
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

        /// <summary>
        /// DogResult, BitchResult and ClassRunOffModel must be assigned before this is read, or it
        /// throws.
        /// </summary>
        public bool IsComplete => DogResult.IsCompleted() && BitchResult.IsCompleted() && ClassRunOffModel.IsComplete;
    }
}
