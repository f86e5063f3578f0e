//------------------------------------------------------------------------------
// Written by hand beside Settings.settings (the settings generator does not run in this build):
// the user settings the program reads, with their defaults.
//------------------------------------------------------------------------------

namespace ShowManager.Client.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Show")]
        public string AppMode
        {
            get { return ((string)(this["AppMode"])); }
            set { this["AppMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Australia")]
        public string Country
        {
            get { return ((string)(this["Country"])); }
            set { this["Country"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LoadedEventExportFile
        {
            get { return ((string)(this["LoadedEventExportFile"])); }
            set { this["LoadedEventExportFile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ChallengePrinterName
        {
            get { return ((string)(this["ChallengePrinterName"])); }
            set { this["ChallengePrinterName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BOBPrinterName
        {
            get { return ((string)(this["BOBPrinterName"])); }
            set { this["BOBPrinterName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterChallengePrinterName
        {
            get { return ((string)(this["NeuterChallengePrinterName"])); }
            set { this["NeuterChallengePrinterName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterBOBPrinterName
        {
            get { return ((string)(this["NeuterBOBPrinterName"])); }
            set { this["NeuterBOBPrinterName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BulkChallengePrinterName
        {
            get { return ((string)(this["BulkChallengePrinterName"])); }
            set { this["BulkChallengePrinterName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Tray1Name
        {
            get { return ((string)(this["Tray1Name"])); }
            set { this["Tray1Name"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Tray2Name
        {
            get { return ((string)(this["Tray2Name"])); }
            set { this["Tray2Name"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DualPrinterMode
        {
            get { return ((bool)(this["DualPrinterMode"])); }
            set { this["DualPrinterMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ResultBOBDocumentType
        {
            get { return ((string)(this["ResultBOBDocumentType"])); }
            set { this["ResultBOBDocumentType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ResultChallengeDocumentType
        {
            get { return ((string)(this["ResultChallengeDocumentType"])); }
            set { this["ResultChallengeDocumentType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterBOBType
        {
            get { return ((string)(this["NeuterBOBType"])); }
            set { this["NeuterBOBType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterChallengeType
        {
            get { return ((string)(this["NeuterChallengeType"])); }
            set { this["NeuterChallengeType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GroupCertificateType
        {
            get { return ((string)(this["GroupCertificateType"])); }
            set { this["GroupCertificateType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterGroupCertificateType
        {
            get { return ((string)(this["NeuterGroupCertificateType"])); }
            set { this["NeuterGroupCertificateType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ShowCertificateType
        {
            get { return ((string)(this["ShowCertificateType"])); }
            set { this["ShowCertificateType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterBISType
        {
            get { return ((string)(this["NeuterBISType"])); }
            set { this["NeuterBISType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClassCertificateType
        {
            get { return ((string)(this["ClassCertificateType"])); }
            set { this["ClassCertificateType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CACIB")]
        public string CacibDocumentType
        {
            get { return ((string)(this["CacibDocumentType"])); }
            set { this["CacibDocumentType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("A20")]
        public string A20DocumentType
        {
            get { return ((string)(this["A20DocumentType"])); }
            set { this["A20DocumentType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GroupCertificateDocumentProfile
        {
            get { return ((string)(this["GroupCertificateDocumentProfile"])); }
            set { this["GroupCertificateDocumentProfile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterGroupCertificateDocumentProfile
        {
            get { return ((string)(this["NeuterGroupCertificateDocumentProfile"])); }
            set { this["NeuterGroupCertificateDocumentProfile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ShowCertificateDocumentProfile
        {
            get { return ((string)(this["ShowCertificateDocumentProfile"])); }
            set { this["ShowCertificateDocumentProfile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NeuterShowCertificateDocumentProfile
        {
            get { return ((string)(this["NeuterShowCertificateDocumentProfile"])); }
            set { this["NeuterShowCertificateDocumentProfile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClassCertificateDocumentProfile
        {
            get { return ((string)(this["ClassCertificateDocumentProfile"])); }
            set { this["ClassCertificateDocumentProfile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CertificateFontSize
        {
            get { return ((double)(this["CertificateFontSize"])); }
            set { this["CertificateFontSize"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintEntireCertificate
        {
            get { return ((bool)(this["PrintEntireCertificate"])); }
            set { this["PrintEntireCertificate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintEntireCertificateInColour
        {
            get { return ((bool)(this["PrintEntireCertificateInColour"])); }
            set { this["PrintEntireCertificateInColour"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UsePCDateForCertificateDate
        {
            get { return ((bool)(this["UsePCDateForCertificateDate"])); }
            set { this["UsePCDateForCertificateDate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SecretaryName
        {
            get { return ((string)(this["SecretaryName"])); }
            set { this["SecretaryName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultQualification
        {
            get { return ((string)(this["DefaultQualification"])); }
            set { this["DefaultQualification"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultChallengeType
        {
            get { return ((string)(this["DefaultChallengeType"])); }
            set { this["DefaultChallengeType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultBOBType
        {
            get { return ((string)(this["DefaultBOBType"])); }
            set { this["DefaultBOBType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int KioskShowHistoryInDays
        {
            get { return ((int)(this["KioskShowHistoryInDays"])); }
            set { this["KioskShowHistoryInDays"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InTestingMode
        {
            get { return ((bool)(this["InTestingMode"])); }
            set { this["InTestingMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsBeta
        {
            get { return ((bool)(this["IsBeta"])); }
            set { this["IsBeta"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EncryptSignature
        {
            get { return ((bool)(this["EncryptSignature"])); }
            set { this["EncryptSignature"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ManualURL
        {
            get { return ((string)(this["ManualURL"])); }
            set { this["ManualURL"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ChecksumID
        {
            get { return ((string)(this["ChecksumID"])); }
            set { this["ChecksumID"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ShowManagerServerURL
        {
            get { return ((string)(this["ShowManagerServerURL"])); }
            set { this["ShowManagerServerURL"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StewardServerURL
        {
            get { return ((string)(this["StewardServerURL"])); }
            set { this["StewardServerURL"] = value; }
        }
    }
}
