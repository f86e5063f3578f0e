
/*
 * Pairs a breed section ID with a breed ID, both given to the constructor and publicly writable.
 */
namespace ShowManager.Client.Messages
{
    public class GenderPlaceChangedMessage
    {
        public GenderPlaceChangedMessage(int breedSectionID, int breedID)
        {
            BreedSectionID = breedSectionID;
            BreedID = breedID;
        }

        public int BreedSectionID { get; set; }
        public int BreedID { get; set; }
    }
}
