/*
 * Holds one breed's data as plain settable properties, with a list of gender sections that starts
 * out empty.
 */
namespace ShowManager.Client.Model
{
	using System.Collections.Generic;
	using ShowManager.Catalogue.Data.Contracts;

	public class Breed
	{
		#region  --Constructors--
		public Breed()
		{
			// Created here so that adding to a new Breed works at once; the public setter can
			// still replace the list, even with null.
			this.BreedGenderSections = new List<BreedGenderSection>();
		}

		#endregion

		#region  --Public Instance Properties--
		public bool ExcludeFromChallenge { get; set; }
		public bool ExcludeFromCacib { get; set; }
		public int BreedID { get; set; }
		public string BreedName { get; set; }
		public int ImportMappingID { get; set; }
		public int GroupID { get; set; }
		public int BreedOrder { get; set; }
		public BreedGroup BreedGroup { get; set; }
		public List<BreedGenderSection> BreedGenderSections { get; set; }
		
		#endregion

}
}
