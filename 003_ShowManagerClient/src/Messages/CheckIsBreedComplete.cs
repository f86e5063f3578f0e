/*
 * Carries one breed ID, passed to the constructor and publicly writable.
 */
namespace ShowManager.Client.Messages
{
    public class CheckIsBreedComplete
    {
        public CheckIsBreedComplete(int breedID)
        {
            BreedID = breedID;
        }

        public int BreedID { get; set; }
    }
}
