/*
 * Holds current and target breed IDs plus an IsNext flag.
 */
namespace ShowManager.Client.Messages
{
    public class ChangeBreedViewModelMessage
    {
        public int CurrentBreedID { get; set; }
        public int BreedID { get; set; }
        public bool IsNext { get; set; }
    }
}
