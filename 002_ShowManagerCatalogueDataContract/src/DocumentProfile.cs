using System.Collections.Generic;

namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// A certificate print profile with per-field position tweaks.
    /// </summary>
    public class DocumentProfile
    {
        public string Id { get; set; }
        public string ProfileName { get; set; }
        public string TelerikReportName { get; set; }
        public string CertificateSettingName { get; set; }
        public string DocumentType { get; set; }
        public string ReportType { get; set; }
        public bool IsActualPosition { get; set; }
        public List<DocumentFieldSetting> DocumentFieldSettings { get; set; } = new List<DocumentFieldSetting>();
    }

    /// <summary>
    /// Offsets applied to one report field when printing a profile.
    /// </summary>
    public class DocumentFieldSetting
    {
        public string FieldName { get; set; }
        public decimal YAdjustment { get; set; }
        public decimal XAdjustment { get; set; }
        public decimal Width { get; set; }
    }
}
