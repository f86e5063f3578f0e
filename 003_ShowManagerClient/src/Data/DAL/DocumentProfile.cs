/*
 * A print profile stored through LiteDB: name and type strings, a flag, and a list of per-field
 * position and width adjustments. It also has two computed labels marked BsonIgnore, which are
 * worked out on each read instead of being stored.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;

namespace ShowManager.Client.Data.DAL
{
    public class DocumentProfile
    {
        public string Id { get; set; }
        public string ProfileName { get; set; }
        public string TelerikReportName { get; set; }
        public string CertificateSettingName { get; set; }
        public string DocumentType { get; set; }
        public string ReportType { get; set; }
        public bool IsActualPosition { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new profile can be iterated or added to without a null
        /// check.
        /// </summary>
        public List<DocumentFieldSetting> DocumentFieldSettings { get; set; } = new List<DocumentFieldSetting>();
        /// <summary>
        /// Despite the blank line, this attribute applies to ReportTypeDisplayName and keeps it out
        /// of the stored document.
        /// </summary>
        [BsonIgnore]

        public string ReportTypeDisplayName
        {
            get
            {
                // Matches CertificateSettingName exactly and case-sensitively against eleven
                // names. A null or unlisted name reaches default and throws, so anything that
                // reads this label needs one of those names.
                switch(CertificateSettingName)
                {
                    case "ResultBOBDocumentType":
                        return "BOB Document";
                    case "ResultChallengeDocumentType":
                        return "Challenge Document";
                    case "NeuterBOBType":
                        return "Neuter BOB Document";
                    case "NeuterChallengeType":
                        return "Neuter Challenge Document";
                    case "GroupCertificateType":
                        return "Best In Group Document";
                    case "NeuterGroupCertificateType":
                        return "Best Neuter In Group Document";
                    case "ShowCertificateType":
                        return "Best In Show Document";
                    case "NeuterBISType":
                        return "Best Neuter In Show Document";
                    case "ClassCertificateType":
                        return "Class In Group/Show Document";
                    case "CacibDocumentType":
                        return "CACIB Document";
                    case "A20DocumentType":
                        return "A20 Document";
                    default:
                        throw new NotImplementedException("unknown document " + CertificateSettingName);
                }
            }
        }

        [BsonIgnore]
        public string DisplayName
        {
            get
            {
                // Only the exact lowercase value "none" drops the prefix.
                if (DocumentType == "none")
                {
                    return ProfileName;
                }
                else
                {
                    // For example, DocumentType "Challenge" and ProfileName "A4" give "Challenge
                    // A4". A null DocumentType formats as empty, leaving a leading space.
                    return string.Format("{0} {1}", DocumentType, ProfileName);
                }
            } 
        }
    }

    public class DocumentFieldSetting
    {
        public string FieldName { get; set; }
        public decimal YAdjustment { get; set; }
        public decimal XAdjustment { get; set; }
        public decimal Width { get; set; }
    }
}
