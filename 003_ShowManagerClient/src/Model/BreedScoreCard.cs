namespace ShowManager.Client.Model
{
	using System;


	/// <summary>
	/// Heading data for a breed score card of one show.
	/// </summary>
	public class BreedScoreCard
	{

		#region  --Properties--

		public int GroupNumber { get; set; }
		public int BreedSortOrder { get; set; }

		/// <summary>
		/// Gets or sets the name of the breed.
		/// </summary>
		/// <value>
		/// The name of the breed.
		/// </value>
		public string BreedName { get; set; }

		/// <summary>
		/// Gets or sets the name of the club.
		/// </summary>
		/// <value>
		/// The name of the club.
		/// </value>
		public string ClubName { get; set; }

		/// <summary>
		/// Gets or sets the name of the show short.
		/// </summary>
		/// <value>
		/// The name of the show short.
		/// </value>
		public string ShowShortName { get; set; }
		public DateTime ShowDate { get; set; }

		public string ShowDateName { get; set; }

		public bool HasMale { get; set; }
		public bool HasFemale { get; set; }

		public string DisplayName
		{
			get
			{
				// The short show name is preferred, and the club name is used when it is null or
				// empty.
				if (string.IsNullOrEmpty(this.ShowShortName))
				{
					return this.ClubName;
				}
				return this.ShowShortName;
			}
		}
		public string DateDisplayName
		{
			get
			{
				if (string.IsNullOrEmpty(this.ShowDateName))
				{
					// Without a date label the show date is formatted with the current culture's
					// month names.
					return this.ShowDate.ToString("dd-MMM-yyyy");
				}
				return this.ShowDateName;
			}
		}
		#endregion
	}
}
