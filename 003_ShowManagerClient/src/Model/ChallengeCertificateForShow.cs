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
		public string BreedName { get; set; }
		public string JudgeName { get; set; }
	}
}
