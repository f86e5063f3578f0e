/*
 * Carries everything that identifies one class placing: breed section, breed, gender flag, class,
 * event entry and the place number itself.
 */
namespace ShowManager.Client.Messages
{
    public class ClassPlaceChangedMessage
    {
        /// <summary>
        /// Five of the six arguments are ints in a fixed positional order, so swapped arguments
        /// compile without complaint; check the order at each call.
        /// </summary>
        public ClassPlaceChangedMessage(int breedSectionID, int breedID, bool gender, int classID, int eventEntryID, int classPlaceNumber)
        {
            BreedSectionID = breedSectionID;
            BreedID = breedID;
            Gender = gender;
            ClassID = classID;
            EventEntryID = eventEntryID;
            ClassPlaceNumber = classPlaceNumber;

        }
        public int BreedSectionID { get; set; }
        public int BreedID { get; set; }
        public bool Gender { get; set; }
        public int ClassID { get; set; }
        public int EventEntryID { get; set; }
        public int ClassPlaceNumber { get; set; }
    }
}
