namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// Challenge winner and reserve statuses for one sex in one section of a breed.
    /// </summary>
    public class BreedGenderSection : Blazor.Contracts.BreedGenderSectionResult
    {
        private EntryResultStatus _winnerEntryResultStatus;
        private EntryResultStatus _secondEntryResultStatus;

        /// <summary>
        /// Setting a status also sets its ID; null is ignored.
        /// </summary>
        public EntryResultStatus WinnerEntryResultStatus
        {
            get { return _winnerEntryResultStatus; }
            set
            {
                if (value != null)
                {
                    WinnerEntryResultStatusID = value.EntryResultStatusID;
                    _winnerEntryResultStatus = value;
                }
            }
        }

        public EntryResultStatus SecondEntryResultStatus
        {
            get { return _secondEntryResultStatus; }
            set
            {
                if (value != null)
                {
                    SecondEntryResultStatusID = value.EntryResultStatusID;
                    _secondEntryResultStatus = value;
                }
            }
        }

        /// <summary>
        /// The key of this section's stored result for the event, e.g. "12.3.1.1" for event 12,
        /// breed 3, section 1, dogs.
        /// </summary>
        public string GetKeyValue(int eventID)
        {
            return $"{eventID}.{BreedID}.{BreedSectionID}.{(Gender ? 1 : 0)}";
        }
    }
}
