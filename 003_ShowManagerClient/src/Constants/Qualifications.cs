/*
 * Qualification grades; All lists them from EXCELLENT down to None.
 */
namespace ShowManager.Client.Constants
{
    public class Qualifications
	{
		public static string[] All = new[] {
			EXCELLENT,
			VERYGOOD,
			GOOD,
			SUFFICIENT,
			None
		};
		public const string EXCELLENT = nameof(EXCELLENT);
		/// <summary>
		/// Unlike the others, this value has a space: "VERY GOOD".
		/// </summary>
		public const string VERYGOOD = "VERY GOOD";
		public const string GOOD = nameof(GOOD);
		public const string SUFFICIENT = nameof(SUFFICIENT);
		public const string None = nameof(None);
	}
}
