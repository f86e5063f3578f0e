/*
 * Country names in a fixed order, plus the two names as constants.
 */
namespace ShowManager.Client.Constants
{
	public class CountryNames
	{
		public static string[] All = new[] {
			"",
			Australia,
			NewZealand
		};
		public const string Australia = nameof(Australia);
		public const string NewZealand = nameof(NewZealand);
	}
}
