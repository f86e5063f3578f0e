namespace ShowManager.Client.Model
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Report options for Challenge Certificates
	/// </summary>
	public class ChallengeCertificateOptions
	{
		#region  --Constructors--
		#endregion

		#region  --Private Fields--
		#endregion

		#region  --Private Properties--
		#endregion

		#region  --Public Instance Properties--

		/// <summary>
		/// Gets or sets the show ID.
		/// </summary>
		/// <value>
		/// The show ID.
		/// </value>
		public int ShowID { get; set; }
		/// <summary>
		/// Gets or sets the selected breed.
		/// </summary>
		/// <value>
		/// The selected breed.
		/// </value>
		public Breed SelectedBreed { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [challenge certificate].
		/// </summary>
		/// <value>
		/// <c>true</c> if [challenge certificate]; otherwise, <c>false</c>.
		/// </value>
		public bool IsChallengeCertificate { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [include judge].
		/// </summary>
		/// <value>
		/// <c>true</c> if [include judge]; otherwise, <c>false</c>.
		/// </value>
		public bool IncludeJudge { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [include date].
		/// </summary>
		/// <value>
		/// <c>true</c> if [include date]; otherwise, <c>false</c>.
		/// </value>
		public bool IncludeDate { get; set; }
		/// <summary>
		/// Gets or sets the selected dates.
		/// </summary>
		/// <value>
		/// The selected dates.
		/// </value>
		public List<DateTime> SelectedDates { get; set; }

		/// <summary>
		/// Gets or sets the override judge name.
		/// </summary>
		/// <value>
		/// The override judge name.
		/// </value>
		public string OverrideJudgeName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is neuter challenge.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is neuter challenge; otherwise, <c>false</c>.
		/// </value>
		public bool IsNeuterChallenge { get; set; }
	#endregion
}
}
