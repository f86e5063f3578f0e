
/*
 * Only ShowDisplay comes from the constructor; the breed and group IDs stay null and CalcPoints
 * stays false unless assigned.
 */
namespace ShowManager.Client.Messages
{
    public class SaveChangesMessage
    {
        public SaveChangesMessage(bool showDisplay)
        {
            ShowDisplay = showDisplay;
        }
        public int? BreedID { get; set; }
        public int? GroupID { get; set; }
        public bool ShowDisplay { get; private set; }
        public bool CalcPoints { get; set; }
    }
}
