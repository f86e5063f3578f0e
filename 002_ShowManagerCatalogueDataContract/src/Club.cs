/*
 * Holds a club's names and its state, both as a state code and as a State object.
 */
namespace ShowManager.Catalogue.Data.Contracts
{
    public class Club
    {
        public int ClubID { get; set; }
        public string ClubName { get; set; }
        public string ClubShortName { get; set; }
        public string StateCode { get; set; }
        public State State { get; set; }
    }
}
