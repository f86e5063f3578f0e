/*
 * Wraps a single breed ID supplied to the constructor and writable afterwards.
 */
namespace ShowManager.Client.Messages
{
    public class CalculatePoints
    {
        public CalculatePoints(int breedID)
        {
            BreedID = breedID;
        }
        public int BreedID { get; set; }
    }
}
