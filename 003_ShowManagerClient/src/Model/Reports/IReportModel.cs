/*
 * Contract for report data that identifies an event, an event entry and a certificate type.
 */
namespace ShowManager.Client.Model.Reports
{
    public interface IReportModel
    {
        int EventID { get; set; }
        int EventEntryID { get; set; }
        string CertificateType { get; set; }

    }
}
