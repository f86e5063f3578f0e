using System;

namespace ShowManager.Client.Model
{
	/// <summary>
	/// Data for one challenge certificate printout.
	/// </summary>
	public class ChallengeCertificateForShow
	{
		public string ShowName { get; set; }
		public string StateName { get; set; }
		public string StateCode { get; set; }
		public DateTime EventDate { get; set; }
		// The date as the other certificates print it, e.g. "05 Mar 2024".
		public string ShowDateName => EventDate.ToString("dd MMM yyyy");
		public string BreedName { get; set; }
		public string JudgeName { get; set; }
	}
}
