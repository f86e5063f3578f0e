/*
 * Challenge type codes, with a nested class and sibling classes for the New Zealand, CACIB and A20
 * variants.
 */
namespace ShowManager.Client.Constants
{
	public class ChallengeTypes
	{
        /// <summary>
        /// EVLAVIK_OldNeuter is written out as a literal, but it equals the member name.
        /// </summary>
        public const string Traditional = nameof(Traditional);
        public const string EVLAVIK = nameof(EVLAVIK);
        public const string EVLAVIK_OldNeuter ="EVLAVIK_OldNeuter";
        public const string CACIB = nameof(CACIB);
        public const string DogsAust = nameof(DogsAust);
		public const string A20 = nameof(A20);

		public class NZ
        {
			public const string DogsNewZealand = nameof(DogsNewZealand);
		}
	}

	/// <summary>
	/// Holds the same "CACIB" text as ChallengeTypes.CACIB, so values from either class compare
	/// equal.
	/// </summary>
	public class CacibTypes
	{
		public const string CACIB = nameof(CACIB);
	}
	public class A20Types
	{
		public const string A20 = nameof(A20);
		/// <summary>
		/// The value is just "DogsAustA20"; no class name enters the string.
		/// </summary>
		public const string DogsAustA20 = nameof(DogsAustA20);
	}
}
