/*
 * Report data for a class-in-group certificate. Only the event ID, event entry ID and certificate
 * type come from the constructor. Show, judge, group, class, dog and secretary details keep their
 * defaults (null strings, zero ints, DateTime.MinValue) until assigned. Unlike the two
 * signature-bearing certificate models above, it holds no signature data.
 */
using System;

namespace ShowManager.Client.Model.Reports
{
    public class ClassInGroupCertificateModel : IReportModel
    {
        public ClassInGroupCertificateModel(int eventID, int eventEntryID,string certificateType)
        {
            EventID = eventID;
            EventEntryID = eventEntryID;
            CertificateType = certificateType;
        }
        public string ClassDisplayName { get; set; }
        public string ShowName { get; set; }
        public string StateName { get; set; }
        public string StateCode { get; set; }
        public DateTime EventDate { get; set; }
        public string JudgeName { get; set; }
        public string GroupName { get; set; }
        public string ExhibitNumber { get; set; }
        public Dog Dog { get; set; }
        public string ClassName { get; set; }
        public int ClassSequenceOrder { get; set; }
        public int EventEntryID { get; set; }
        public string ShowDateName { get; set; }
        public string SecretaryName { get; set; }
        public string CertificateType { get; set; }
        public int EventID { get; set; }
    }
}
