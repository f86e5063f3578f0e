/*
 * Plain class record for import, with names for each gender, a sequence order, an age range in
 * months and male and female flags; nothing here checks them.
 */
namespace ShowManager.Client.Model
{
	public class ImportClass
	{
		#region  --Public Instance Properties--

		public int ClassID { get; set; }
		public string ClassName { get; set; }
		public string Description { get; set; }
		public int SequenceOrder { get; set; }
		public string ClassNameForFemale { get; set; }
		public int MinAgeInMonths { get; set; }
		public int MaxAgeInMonths { get; set; }
		public bool IsMaleClass { get; set; }
		public bool IsFemaleClass { get; set; }

		#endregion

}
}
