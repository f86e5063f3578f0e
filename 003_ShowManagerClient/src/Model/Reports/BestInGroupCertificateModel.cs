/*
 * Report data for a best-in-group certificate. The constructor supplies the IDs and certificate
 * type, while setters fill in the show, judge, group, dog and points details. Assigning
 * JudgeSignature also loads that file's bytes into JudgeSignatureData, decrypting them first when
 * the path ends in .dat. The constructor points the signature at blank.png in the JudgeSignature
 * special data directory, so a blank image is loaded whenever that file exists.
 */
using System;
using System.IO;
using ShowManager.Common;

namespace ShowManager.Client.Model.Reports
{
    public class BestInGroupCertificateModel : IReportModel
    {
        public BestInGroupCertificateModel(int eventID, int eventEntryID, string certificateType)
        {
            EventID = eventID;
            EventEntryID = eventEntryID;
            CertificateType = certificateType;

            // Resolves the blank image through the StringHelper special-directory lookup;
            // FileInfo.FullName turns the combined path into an absolute one.
            FileInfo blankSignature = new FileInfo(Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("JudgeSignature").FullName, "blank.png"));
            JudgeSignature = blankSignature.FullName;

        }
        public string ShowName { get; set; }
        public string StateName { get; set; }
        public string StateCode { get; set; }
        public string ShowStateName { get; set; }
        public string ShowStateCode { get; set; }
        public DateTime EventDate { get; set; }
        public string JudgeName { get; set; }
        public string GroupName { get; set; }
        public string ExhibitNumber { get; set; }
        public Dog Dog { get; set; }
        public int Points { get; set; }

        string _judgeSignature;

        public string JudgeSignature
        {
            get { return _judgeSignature; }
            set
            {
                // Null or empty values are ignored entirely, so both the stored path and the
                // previously loaded bytes stay as they were.
                if (!string.IsNullOrEmpty(value))
                {
                    _judgeSignature = value;
                    // A missing file still updates the stored path but leaves JudgeSignatureData
                    // unchanged.
                    if (File.Exists(value))
                    {
                        // The suffix test is case-sensitive: only a lowercase .dat goes through
                        // EncryptionHelper.Unprotect, and any other file, such as the .png
                        // default, is read as raw bytes.
                        if (value.EndsWith(".dat"))
                        {
                            JudgeSignatureData = EncryptionHelper.Unprotect(File.ReadAllBytes(value));
                        }
                        else
                        {
                            JudgeSignatureData = File.ReadAllBytes(value);
                        }
                    }
                }
            }
        }

        public byte[] JudgeSignatureData { get; set; }
        public string ShowDateName { get; set; }
        public string PointsDisplay { get; set; }
        public string CertificateType { get; set; }
        public int EventEntryID { get; set; }

        public string SecretaryName { get; set; }

        public int EventID { get; set; }
    }
}
