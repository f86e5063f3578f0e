/*
 * A flat row of certificate print data, with plain settable properties and no constructor logic.
 * The event date is a preformatted string rather than a DateTime, and gender is a string too. Only
 * the entry ID, catalogue number and points are integers.
 */
namespace ShowManager.Client.Model.Reports
{
    public class PrintCertificateModel
    {
        public int EventEntryID { get; set; }
        public string EventName { get; set; }
        public string StateName { get; set; }
        public string StateCode { get; set; }
        public string EventDate { get; set; }
        public string BreedName { get; set; }
        public string JudgeName { get; set; }
        public string GroupName { get; set; }
        public string DogRegisteredName { get; set; }
        public string DogRegistrationNumber { get; set; }
        public string Gender { get; set; }
        public int CatalogueNumber { get; set; }
        public string ClassName { get; set; }
        public string OwnerName { get; set; }
        public string OwnerMembershipNumber { get; set; }
        public string ClubName { get; set; }
        public int Points { get; set; }
        public string SecretaryName { get; set; }
        public string ClassAwardDescription { get; set; }
        public string CertificateType { get; set; }
    }
}
