namespace ShowManager.Client.Data.DAL
{
    /// <summary>
    /// One certificate of one entry (BOB, CH, CACIB1...) and whether it has been printed.
    /// </summary>
    public class CertificatePrintLog
    {
        public int Id { get; set; }
        public int EventEntryID { get; set; }
        public string CertificateType { get; set; }
        public bool IsPrinted { get; set; }
    }
}
