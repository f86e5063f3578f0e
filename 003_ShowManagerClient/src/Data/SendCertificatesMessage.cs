namespace ShowManager.Client.Data
{
    /// <summary>
    /// Asks the server to send the event's certificates.
    /// </summary>
    public class SendCertificatesMessage
    {
        public int EventID { get; set; }
        public string EventPin { get; set; }
    }
}
