namespace ShowManager.Server.Data.Contracts.NZ
{
    /// <summary>
    /// Owner of a dog as sent by the club.
    /// </summary>
    public class Owner
    {
        public string Title { get; set; }
        public string LastName { get; set; }
        public string OwnerMembershipNumber { get; set; }
    }
}
