/*
 * Plain breed record for import, with its group held as a number.
 */
namespace ShowManager.Client.Model
{
	public class ImportBreed
	{
		#region  --Public Instance Properties--

		public int BreedID { get; set; }
		public string BreedName { get; set; }
		public int BreedGroup { get; set; }
		#endregion

}
}
