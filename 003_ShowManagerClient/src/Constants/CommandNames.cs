/*
 * Command name strings, each equal to its member name through nameof, with nested classes grouping
 * the commands of single screens and of the reports. The nesting only groups them: a nested
 * constant's value carries no class prefix, so two commands with the same member name in different
 * classes would compare equal.
 */
namespace ShowManager.Client.Constants
{
	public class CommandNames
	{

		/// <summary>
		/// These are compile-time consts, so callers in other assemblies keep the old text until
		/// rebuilt.
		/// </summary>
		public const string FindShow = nameof(FindShow);
		public const string Search = nameof(Search);
		public const string LoadExportFile = nameof(LoadExportFile);
		public const string LoadFromFile = nameof(LoadFromFile);
		public const string DownloadExportFile = nameof(DownloadExportFile);
		public const string ImportShowManagerFile = nameof(ImportShowManagerFile);
		public const string ProcessExportFile = nameof(ProcessExportFile);
		public const string ViewImportActions = nameof(ViewImportActions);
		public const string StartBackup = nameof(StartBackup);
		public const string CleanBackups = nameof(CleanBackups);
		public const string OpenDogDetailsReport = nameof(OpenDogDetailsReport);
		public const string ImportEventEntryList = nameof(ImportEventEntryList);
		public const string ImportEventEntryListSummary = nameof(ImportEventEntryListSummary);
		public const string GetBackupPath = nameof(GetBackupPath);
		public const string ShowAllBreeds = nameof(ShowAllBreeds);
		public const string ShowNotMappedBreeds = nameof(ShowNotMappedBreeds);
		public const string ShowAllClasses = "ShowAllClasses ";
		public const string ShowNotMappedClasses = nameof(ShowNotMappedClasses);
		public const string SaveChanges = nameof(SaveChanges);
		public const string UploadExportFile = nameof(UploadExportFile);
		public const string SaveExportFile = nameof(SaveExportFile);
		public const string FindFile = nameof(FindFile);
		public const string LoadFile = nameof(LoadFile);
		public const string Login = nameof(Login);
		public const string Back = nameof(Back);
		public const string Print = nameof(Print);
		public const string PrintToPrinter = nameof(PrintToPrinter);
		public const string IgnoreAll = nameof(IgnoreAll);
		public const string Next = nameof(Next);
		public const string Previous = nameof(Previous);



		/// <summary>
		/// ReviewDogImport.ValidateDogNumber evaluates to plain "ValidateDogNumber".
		/// </summary>
		public class ReviewDogImport
		{
			public const string ValidateDogNumber = nameof(ValidateDogNumber);
		}
		/// <summary>
		/// Commands of the import screen for reviewing new dogs, applying dog import mappings and
		/// creating import actions.
		/// </summary>
		public class ImportFromShowManager
		{
			public const string ReviewNewDogs = nameof(ReviewNewDogs);
			public const string ApplyDogImportMappings = nameof(ApplyDogImportMappings);
			public const string CreateImportActions = nameof(CreateImportActions);
		}

		/// <summary>
		/// Its one command value is "SearchForShowManagerEvent", with no prefix from this class.
		/// </summary>
		public class FindShowManagerEvent
		{
			public const string SearchForShowManagerEvent = nameof(SearchForShowManagerEvent);
		}
		/// <summary>
		/// Report commands, one per report; the class name Reports does not appear in the values.
		/// </summary>
		public class Reports
		{
			public const string ShowWarningsReport = nameof(ShowWarningsReport);
			public const string ExhibitorNumbersReport = nameof(ExhibitorNumbersReport);
			public const string ChallengeCertificate = nameof(ChallengeCertificate);
			public const string BestInShowCertificate = nameof(BestInShowCertificate);
			public const string BestInGroupCertificate = nameof(BestInGroupCertificate);
			public const string BreedScoreCardReport = nameof(BreedScoreCardReport);
			public const string ExhibitorNumberEnvelopeMappingReport = nameof(ExhibitorNumberEnvelopeMappingReport);
		}
	}
}
