/*
 * Carries a single breed section ID from the constructor, publicly writable afterwards.
 */
namespace ShowManager.Client.Messages
{
    public class ShowClassRunOffPlaceChangedMessage
    {
        public ShowClassRunOffPlaceChangedMessage(int breedSectionID)
        {
            BreedSectionID = breedSectionID;
        }
        public int BreedSectionID { get; set; }
    }
}
