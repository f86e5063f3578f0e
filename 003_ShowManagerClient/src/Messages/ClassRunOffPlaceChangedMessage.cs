/*
 * Pairs a breed section ID with a breed ID; the constructor takes the section ID first.
 */
namespace ShowManager.Client.Messages
{
    public class ClassRunOffPlaceChangedMessage
    {
        public ClassRunOffPlaceChangedMessage(int breedSectionID, int breedID)
        {
            BreedSectionID = breedSectionID;
            BreedID = breedID;
        }
        public int BreedSectionID { get; set; }
        public int BreedID { get; set; }
    }
}
