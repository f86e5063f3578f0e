using System;

namespace ShowManager.Client.Data.DAL
{
    /// <summary>
    /// Stored challenge winner and reserve statuses of one sex in one section of a breed. The Id
    /// is the section's key, so one row exists per event, breed, section and sex.
    /// </summary>
    public class BreedGenderSectionResult
    {
        public string Id => $"{EventID}.{BreedID}.{BreedSectionID}.{(Gender ? 1 : 0)}";
        public int EventID { get; set; }
        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public bool Gender { get; set; }
        public int WinnerEntryResultStatusID { get; set; }
        public int SecondEntryResultStatusID { get; set; }
        public int CacibWinnerEntryResultStatusID { get; set; }
        public int CacibSecondEntryResultStatusID { get; set; }
        public DateTime? ServerModifiedDateTime { get; set; }
        public DateTime? StewardModifiedDateTime { get; set; }
        public DateTime? ClientModifiedDateTime { get; set; }
        public bool IsDirty { get; set; }
        public bool IsResult { get; set; }
        public bool IsSentToServer { get; set; }
    }
}
