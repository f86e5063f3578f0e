/*
 * Names of special directories, each equal to its member name, so BackUp gives the text "BackUp"
 * with a capital U; case-sensitive comparisons must match it exactly.
 */
namespace ShowManager.Client.Constants
{
	public class SpecialDirectoryNames
	{
		public const string BackUp = nameof(BackUp);
		public const string Temp = nameof(Temp);
		public const string Reports = nameof(Reports);
		public const string Certificates = nameof(Certificates);
		public const string Working = nameof(Working);
		public const string StateBody = nameof(StateBody);
		public const string Data = nameof(Data);
		public const string ArchiveData = nameof(ArchiveData);
		public const string JudgeSignature = nameof(JudgeSignature);
	}
}
