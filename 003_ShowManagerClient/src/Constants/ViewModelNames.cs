/*
 * Name strings for the app modes and for the view models, with nested classes grouping the view
 * models of catalogue mode, show mode and show event reports. Each value comes from nameof and is
 * only the member's own name.
 */
namespace ShowManager.Client.Constants
{
   /// <summary>
   /// Each mode name equals its member name: "Catalogue", "Show" or "Kiosk".
   /// </summary>
   public class AppModeNames
    {
        public const string Catalogue = nameof(Catalogue);
        public const string Show = nameof(Show);
        public const string Kiosk = nameof(Kiosk);
    }
	public class ViewModelNames
	{
		/// <summary>
		/// The space before the semicolon has no effect; the value is
		/// "ImportFromShowManagerViewModel".
		/// </summary>
		public const string ImportFromShowManagerViewModel = nameof(ImportFromShowManagerViewModel) ;
		public const string ExportToShowManagerViewModel = nameof(ExportToShowManagerViewModel) ;
		public const string MainViewModel = nameof(MainViewModel);
		public const string MainShowViewModel = nameof(MainShowViewModel);
		public const string MainKioskViewModel = nameof(MainKioskViewModel);
		public const string ExitKioskViewModel = nameof(ExitKioskViewModel);
		public const string KioskEventViewModel = nameof(KioskEventViewModel);
		public const string UpdateViewModel = nameof(UpdateViewModel);
		public const string EventExportTitleViewModel = nameof(EventExportTitleViewModel);
		public const string FindShowManagerEventViewModel = nameof(FindShowManagerEventViewModel);
		public const string BackupViewModel = nameof(BackupViewModel);
		public const string SettingsViewModel = nameof(SettingsViewModel);
		public const string ToolsViewModel = nameof(ToolsViewModel);
		public const string MappingsViewModel = nameof(MappingsViewModel);
		public const string ShowReportsViewModel = nameof(ShowReportsViewModel);
		public const string ApplyImportMappingsViewModel = nameof(ApplyImportMappingsViewModel);
		public const string ApplyImportEntriesViewModel = nameof(ApplyImportEntriesViewModel);
		public const string ReviewImportDogsViewModel = nameof(ReviewImportDogsViewModel);

		/// <summary>
		/// Catalogue mode view model names; the nested class groups them but adds nothing to their
		/// text.
		/// </summary>
		public class CatalogueMode
        {
            public const string PrePrintChallengeReportViewModel = nameof(PrePrintChallengeReportViewModel);
            public const string CatalogueReportsViewModel = nameof(CatalogueReportsViewModel);
        }

        /// <summary>
        /// Show mode view model names, grouped the same way and likewise without a prefix.
        /// </summary>
        public class ShowMode
        {
            public const string AddJudgeSignatureViewModel = nameof(AddJudgeSignatureViewModel);
            public const string PrintChallengeReportViewModel = nameof(PrintChallengeReportViewModel);
            public const string PrintChallengeReportDualPrinterViewModel = nameof(PrintChallengeReportDualPrinterViewModel);
            public const string EventReportsViewModel = nameof(EventReportsViewModel);
            public const string ShowEventReportsViewModel = nameof(ShowEventReportsViewModel);
            public const string ResultsViewModel = nameof(ResultsViewModel);
            public const string ShowToolsViewModel = nameof(ShowToolsViewModel);
            public const string EmailJudgesViewModel = nameof(EmailJudgesViewModel);
            public const string AutoPrintCertificateViewModel = nameof(AutoPrintCertificateViewModel);
            public const string QuickPrintViewModel = nameof(QuickPrintViewModel);
            /// <summary>
            /// Same text as ViewModelNames.KioskEventViewModel, because nameof drops the nested
            /// class name, so the two constants compare equal.
            /// </summary>
            public const string KioskEventViewModel = nameof(KioskEventViewModel);
            public const string StartKioskViewModel = nameof(StartKioskViewModel);
            /// <summary>
            /// The space inside nameof does not change the value, which is
            /// "AutoPrintParentViewModel".
            /// </summary>
            public const string AutoPrintParentViewModel = nameof(AutoPrintParentViewModel );
        }

        /// <summary>
        /// View model names for show event reports.
        /// </summary>
        public class ShowEventReports
        {
            public const string MarkedCatalogueViewModel = nameof(MarkedCatalogueViewModel);
        }
	}
}
