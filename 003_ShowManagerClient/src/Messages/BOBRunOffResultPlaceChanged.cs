/*
 * Carries one breed ID, set by the constructor and publicly writable.
 */
namespace ShowManager.Client.Messages
{
    public class BOBRunOffResultPlaceChanged
    {
        public BOBRunOffResultPlaceChanged(int breedID)
        {
            BreedID = breedID;
        }
        public int BreedID { get; set; }
    }
}
