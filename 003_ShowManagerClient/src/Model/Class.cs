/*
 * Holds one show class as plain settable properties: identifiers, a separate name for females, the
 * flags for inclusion in best of breed, challenge and neuter challenge, and the breed section it
 * belongs to.
 */
namespace ShowManager.Client.Model
{
	public class Class
	{
		#region  --Constructors--
		#endregion

		#region  --Private Fields--
		#endregion

		#region  --Private Properties--
		#endregion

		#region  --Public Instance Properties--

		public int ClassID { get; set; }
		public string ClassNumber { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// Nothing here falls back from NameForFemale to Name, so each is set on its own.
		/// </summary>
		public string NameForFemale { get; set; }
		public string Description { get; set; }
		public string ShortName { get; set; }
		public string ClassName { get; set; }
		public int ImportMappingID { get; set; }
		public bool IncludeInBestOfBreed { get; set; }
        public bool IncludeInChallenge { get; set; }
        public bool IsNeuterClass { get; set; }
        public bool IncludeInNeuterChallenge { get; set; }
        public int ClassTypeID { get; set; }

		/// <summary>
		/// EntryResult passes this ID in its ResultPlaceChanged message when an entry's status ID
		/// changes.
		/// </summary>
		public int BreedSectionID { get; set; }

		



		#endregion

		#region  --Public Static Properties--
		#endregion

		#region  --Private Instance Methods--
		#endregion

		#region  --Public Instance Methods--
		#endregion

		#region  --Private Static Methods--



		#endregion

		#region  --Public Static Methods--


		#endregion

}
}
