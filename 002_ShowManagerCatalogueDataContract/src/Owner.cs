namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// The registered owner of an entered dog, as printed on certificates.
    /// </summary>
    public class Owner
    {
        public string RegistrationNumber { get; set; }
        public string RegisteredName { get; set; }
    }
}
