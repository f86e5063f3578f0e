/*
 * Pairs a breed ID and a gender with a display name and a ClassResultModel whose entries it
 * exposes. It judges completion by the same rule as ClassResultModel: an empty list counts as
 * complete, and otherwise it needs a winner at place 1 or a true HasAbsent result. Validate only
 * clears errors.
 */
using System.Collections.Generic;
using System.Windows;
using ShowManager.Client.Model;
using GalaSoft.MvvmLight;
using ShowManager.Client.Messages;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.ViewModel.ShowEventResults;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class ClassGenderResultModel_DNU : NotifyValidatePropertyBaseClass
    {

		public int BreedID { get; set; }
		public bool Gender { get; set; }
		public ClassGenderResultModel_DNU(string genderName, int breedID, bool gender)
        {
			// Fixed reason list keyed 1 and 2, filled once at construction.
			AbsentReasons = new Dictionary<int, string>();
			AbsentReasons.Add(1, "Absent");
			AbsentReasons.Add(2, "Excused");

			BreedID = breedID;
			Gender = gender;
			GenderName = genderName;
		}

		public Dictionary<int, string> AbsentReasons { get; set; }
		public string GenderName { get; set; }
        public ClassResultModel ClassResultModel { get; set; }
        public List<EntryResult> Entries
        {
            get
            {
                // Reads straight from ClassResultModel, so that model must be assigned before
                // Entries or IsCompleted is used.
                return ClassResultModel.Entries;
            }
        }

        public bool IsCompleted()
        {
            if (Entries.Count == 0)
            {
                return true;
            }

            // Incomplete only when there is no winner and HasAbsent is false.
            if (!Entries.HasWinner() && !Entries.HasAbsent())
            {
                return false;
            }

            return true;
        }


        public void Validate()
        {
            ClearErrors();
        }
    }
}
