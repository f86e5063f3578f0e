/*
 * Lets the user view and edit the program's printing and certificate settings and write them back.
 * SettingsValues is the working copy: Load fills it from the user settings store and from one app
 * setting held by the domain model, and Save writes every field back the same two ways.
 * SettingsViewModel gets a fresh copy, the document profiles and the bulk printer's trays each
 * time its page loads, and offers the lists the page's choices are drawn from. Nothing is stored
 * until the page sends the SaveChanges command, so until then edits live only in the
 * SettingsValues instance.
 */
using ShowManager.Client.Constants;
using ShowManager.Client.Data;
using ShowManager.Client.Properties;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using DocumentProfile = ShowManager.Client.Data.DAL.DocumentProfile;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Edits and saves the settings the program reads: printers and trays, dual printer mode,
    /// certificate and document types, document profiles, country, secretary, font size, the
    /// print-entire-certificate options, PC date, default qualification and the
    /// IncludeClassInGroupCertificatePrint app setting.
    /// </summary>
    public class SettingsViewModel : SMViewModelBase
    {
        /// <summary>
        /// The working copy the page binds to. Only replacing the whole instance is announced,
        /// because SettingsValues raises no change notifications, so a field changed in code
        /// reaches the view only when a new instance is assigned.
        /// </summary>
        private SettingsValues _values;
        /// <summary>
        /// Tray names are worked out once per load, so choosing another bulk printer on the page
        /// does not refresh them until the page loads again.
        /// </summary>
        private List<string> _trays;
        private List<DocumentProfile> _documentProfiles;

        /// <summary>
        /// All data comes through the domain model held by the base class, and nothing is read
        /// until OnLoad.
        /// </summary>
        public SettingsViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        /// <summary>
        /// The saved values are read each time the page loads, so unsaved edits are dropped.
        /// </summary>
        public override void OnLoad()
        {
            Values = SettingsValues.Load(LocalDomainModel);
            // Read from the domain model on each load, so profiles added elsewhere appear the next
            // time the page opens.
            DocumentProfiles = LocalDomainModel.GetDocumentProfileList();
            // The trays offered are those of the bulk printer as saved.
            var bulkPrinter = new PrinterSettings();
            // A new PrinterSettings starts on the system's default printer, so with no bulk
            // printer saved, the trays offered are those of the default printer.
            if (!string.IsNullOrEmpty(Values.BulkChallengePrinterName))
                bulkPrinter.PrinterName = Values.BulkChallengePrinterName;
            // Sources with a RawKind of 1000 or more are left out. Only names are kept, so
            // Tray1Name and Tray2Name hold source names, not kinds.
            Trays = bulkPrinter.PaperSources.Cast<PaperSource>().Where(x => x.RawKind < 1000).Select(x => x.SourceName).ToList();
        }

        public SettingsValues Values
        {
            get { return _values; }
            set
            {
                _values = value;
                RaisePropertyChanged(() => Values);
            }
        }

        public List<string> Printers
        {
            // Built anew on every read from the printers installed on this machine, so the list
            // shows the system as it is when the binding reads it.
            get { return PrinterSettings.InstalledPrinters.Cast<string>().ToList(); }
        }

        public List<string> Trays
        {
            get { return _trays; }
            set
            {
                _trays = value;
                RaisePropertyChanged(() => Trays);
            }
        }

        public List<DocumentProfile> DocumentProfiles
        {
            get { return _documentProfiles; }
            set
            {
                _documentProfiles = value;
                RaisePropertyChanged(() => DocumentProfiles);
            }
        }

        /// <summary>
        /// Virtual so that a country's page can offer its own set, as SettingsViewModel_enNZ does.
        /// Like the other type lists, each read returns a new array.
        /// </summary>
        public virtual string[] ChallengeDocumentTypes
        {
            get { return new[] { ChallengeTypes.EVLAVIK, ChallengeTypes.EVLAVIK_OldNeuter, ChallengeTypes.Traditional, ChallengeTypes.DogsAust }; }
        }

        public string[] GroupCertificateDocumentTypes
        {
            get { return new[] { GroupCertificateTypes.EVLAVIK, GroupCertificateTypes.EVLAVIK_Ch, GroupCertificateTypes.DogsAust }; }
        }

        public string[] ShowCertificateDocumentTypes
        {
            get { return new[] { ShowCertificateTypes.EVLAVIK, ShowCertificateTypes.EVLAVIK_Ch, ShowCertificateTypes.DogsAust }; }
        }

        public string[] ClassCertificateDocumentTypes
        {
            get { return new[] { ClassCertificateTypes.EVLAVIK, ClassCertificateTypes.DogsAust, ClassCertificateTypes.DogsAustNoClassName }; }
        }

        public string[] CacibDocumentTypes
        {
            get { return new[] { CacibTypes.CACIB }; }
        }

        public string[] A20DocumentTypes
        {
            get { return new[] { A20Types.A20, A20Types.DogsAustA20 }; }
        }

        public string[] Countries
        {
            get { return CountryNames.All; }
        }

        public string[] QualificationList
        {
            get { return Qualifications.All; }
        }

        /// <summary>
        /// Only SaveChanges is handled. Any other parameter does nothing on this page, since the
        /// base implementation is not called.
        /// </summary>
        public override void ExecuteViewModelCommand(string parameter)
        {
            if (parameter == "SaveChanges")
            {
                // Every field is written, including ones the user never touched, so saving also
                // stores any value that Load read as null or default.
                Values.Save(LocalDomainModel);
                ShowSuccessToast("Settings saved");
            }
        }

        public override string DisplayName
        {
            get { return "Settings"; }
        }

        public override string ViewModelName
        {
            get { return "SettingsViewModel"; }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.settings.png"; }
        }
    }

    /// <summary>
    /// The values the settings page edits: read from the settings, written back by Save.
    /// </summary>
    public class SettingsValues
    {
        public string ChallengePrinterName { get; set; }
        public string BOBPrinterName { get; set; }
        public string NeuterChallengePrinterName { get; set; }
        public string NeuterBOBPrinterName { get; set; }
        public string BulkChallengePrinterName { get; set; }
        public string Tray1Name { get; set; }
        public string Tray2Name { get; set; }
        public bool DualPrinterMode { get; set; }
        public string ResultBOBDocumentType { get; set; }
        public string ResultChallengeDocumentType { get; set; }
        public string NeuterBOBType { get; set; }
        public string NeuterChallengeType { get; set; }
        public string GroupCertificateType { get; set; }
        public string NeuterGroupCertificateType { get; set; }
        public string ShowCertificateType { get; set; }
        public string NeuterBISType { get; set; }
        public string ClassCertificateType { get; set; }
        public string CacibDocumentType { get; set; }
        public string A20DocumentType { get; set; }
        public string GroupCertificateDocumentProfile { get; set; }
        public string NeuterGroupCertificateDocumentProfile { get; set; }
        public string ShowCertificateDocumentProfile { get; set; }
        public string NeuterShowCertificateDocumentProfile { get; set; }
        public string ClassCertificateDocumentProfile { get; set; }
        public string Country { get; set; }
        public string SecretaryName { get; set; }
        public double CertificateFontSize { get; set; }
        public bool PrintEntireCertificate { get; set; }
        public bool PrintEntireCertificateInColour { get; set; }
        public bool UsePCDateForCertificateDate { get; set; }
        public string DefaultQualification { get; set; }
        public bool IncludeClassInGroupCertificatePrint { get; set; }

        /// <summary>
        /// Each user setting is copied one for one. The domain model is needed only for
        /// IncludeClassInGroupCertificatePrint, which is kept among the app settings as text.
        /// </summary>
        public static SettingsValues Load(SmClientDomainModel domainModel)
        {
            var settings = Settings.Default;
            // The app setting reads as true only when its text equals bool.TrueString exactly:
            // "True" gives true, while "true", "False" or an empty value give false.
            return new SettingsValues
            {
                ChallengePrinterName = settings.ChallengePrinterName,
                BOBPrinterName = settings.BOBPrinterName,
                NeuterChallengePrinterName = settings.NeuterChallengePrinterName,
                NeuterBOBPrinterName = settings.NeuterBOBPrinterName,
                BulkChallengePrinterName = settings.BulkChallengePrinterName,
                Tray1Name = settings.Tray1Name,
                Tray2Name = settings.Tray2Name,
                DualPrinterMode = settings.DualPrinterMode,
                ResultBOBDocumentType = settings.ResultBOBDocumentType,
                ResultChallengeDocumentType = settings.ResultChallengeDocumentType,
                NeuterBOBType = settings.NeuterBOBType,
                NeuterChallengeType = settings.NeuterChallengeType,
                GroupCertificateType = settings.GroupCertificateType,
                NeuterGroupCertificateType = settings.NeuterGroupCertificateType,
                ShowCertificateType = settings.ShowCertificateType,
                NeuterBISType = settings.NeuterBISType,
                ClassCertificateType = settings.ClassCertificateType,
                CacibDocumentType = settings.CacibDocumentType,
                A20DocumentType = settings.A20DocumentType,
                GroupCertificateDocumentProfile = settings.GroupCertificateDocumentProfile,
                NeuterGroupCertificateDocumentProfile = settings.NeuterGroupCertificateDocumentProfile,
                ShowCertificateDocumentProfile = settings.ShowCertificateDocumentProfile,
                NeuterShowCertificateDocumentProfile = settings.NeuterShowCertificateDocumentProfile,
                ClassCertificateDocumentProfile = settings.ClassCertificateDocumentProfile,
                Country = settings.Country,
                SecretaryName = settings.SecretaryName,
                CertificateFontSize = settings.CertificateFontSize,
                PrintEntireCertificate = settings.PrintEntireCertificate,
                PrintEntireCertificateInColour = settings.PrintEntireCertificateInColour,
                UsePCDateForCertificateDate = settings.UsePCDateForCertificateDate,
                DefaultQualification = settings.DefaultQualification,
                IncludeClassInGroupCertificatePrint = domainModel.GetAppSetting(AppSettings.IncludeClassInGroupCertificatePrint).SettingValue == bool.TrueString
            };
        }

        /// <summary>
        /// Writes the user settings and persists them first, then updates the app setting through
        /// the domain model. If that last step throws, the user settings are already stored.
        /// </summary>
        public void Save(SmClientDomainModel domainModel)
        {
            var settings = Settings.Default;
            settings.ChallengePrinterName = ChallengePrinterName;
            settings.BOBPrinterName = BOBPrinterName;
            settings.NeuterChallengePrinterName = NeuterChallengePrinterName;
            settings.NeuterBOBPrinterName = NeuterBOBPrinterName;
            settings.BulkChallengePrinterName = BulkChallengePrinterName;
            settings.Tray1Name = Tray1Name;
            settings.Tray2Name = Tray2Name;
            settings.DualPrinterMode = DualPrinterMode;
            settings.ResultBOBDocumentType = ResultBOBDocumentType;
            settings.ResultChallengeDocumentType = ResultChallengeDocumentType;
            settings.NeuterBOBType = NeuterBOBType;
            settings.NeuterChallengeType = NeuterChallengeType;
            settings.GroupCertificateType = GroupCertificateType;
            settings.NeuterGroupCertificateType = NeuterGroupCertificateType;
            settings.ShowCertificateType = ShowCertificateType;
            settings.NeuterBISType = NeuterBISType;
            settings.ClassCertificateType = ClassCertificateType;
            settings.CacibDocumentType = CacibDocumentType;
            settings.A20DocumentType = A20DocumentType;
            settings.GroupCertificateDocumentProfile = GroupCertificateDocumentProfile;
            settings.NeuterGroupCertificateDocumentProfile = NeuterGroupCertificateDocumentProfile;
            settings.ShowCertificateDocumentProfile = ShowCertificateDocumentProfile;
            settings.NeuterShowCertificateDocumentProfile = NeuterShowCertificateDocumentProfile;
            settings.ClassCertificateDocumentProfile = ClassCertificateDocumentProfile;
            settings.Country = Country;
            settings.SecretaryName = SecretaryName;
            settings.CertificateFontSize = CertificateFontSize;
            settings.PrintEntireCertificate = PrintEntireCertificate;
            settings.PrintEntireCertificateInColour = PrintEntireCertificateInColour;
            settings.UsePCDateForCertificateDate = UsePCDateForCertificateDate;
            settings.DefaultQualification = DefaultQualification;
            // Until this call, the values assigned above are held only in memory by
            // Settings.Default.
            settings.Save();

            var includeClassInGroup = domainModel.GetAppSetting(AppSettings.IncludeClassInGroupCertificatePrint);
            // bool.ToString gives "True" or "False", which Load's comparison with bool.TrueString
            // reads back as the same value.
            includeClassInGroup.SettingValue = IncludeClassInGroupCertificatePrint.ToString();
            domainModel.UpdateAppSetting(includeClassInGroup);
        }
    }
}
