
/*
 * Carries a breed ID, a boolean gender flag, a section ID and an optional result status ID. If the
 * last constructor argument is omitted, EntryResultStatusID stays null. The section ID cannot be
 * changed after construction.
 */
namespace ShowManager.Client.Messages
{
    public class ChallengeResultPlaceChanged
    {
        public ChallengeResultPlaceChanged(int breedID, bool gender, int sectionID, int? entryResultStatusID = null)
        {
            BreedID = breedID;
            Gender = gender;
            SectionID = sectionID;
            EntryResultStatusID = entryResultStatusID;
        }
        public int BreedID { get; set; }
        public bool Gender { get; set; }
        public int SectionID { get; private set; }
        public int? EntryResultStatusID { get; set; }
    }
}
