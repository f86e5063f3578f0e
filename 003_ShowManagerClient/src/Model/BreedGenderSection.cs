namespace ShowManager.Client.Model
{
	using System.Linq.Expressions;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.Command;

	/// <summary>
	/// Winner and second statuses for one gender in one breed section.
	/// </summary>
	public class BreedGenderSection : NotifyValidatePropertyBaseClass
	{
		#region  --Constructors--
		#endregion

		#region  --Private Fields--

		private int _winnerEntryResultStatusID;
		private int _secondEntryResultStatusID;
		Catalogue.Data.Contracts.EntryResultStatus _winnerEntryResultStatus;
		Catalogue.Data.Contracts.EntryResultStatus _secondEntryResultStatus;


		#endregion

		#region  --Private Properties--
		#endregion

		#region  --Public Instance Properties--
		
		#endregion

		#region  --Public Static Properties--
		#region  --Properties--
		/// <summary>
		/// Gets or sets the breed ID.
		/// </summary>
		/// <value>
		/// The breed ID.
		/// </value>
		public int BreedID { get; set; }

		/// <summary>
		/// Gets or sets the breed section ID.
		/// </summary>
		/// <value>
		/// The breed section ID.
		/// </value>
		public int BreedSectionID { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BreedGenderSection"/> is gender.
		/// </summary>
		/// <value>
		///   <c>true</c> if gender; otherwise, <c>false</c>.
		/// </value>
		public bool Gender { get; set; }

		/// <summary>
		/// Gets or sets the winner entry result status ID.
		/// </summary>
		/// <value>
		/// The winner entry result status ID.
		/// </value>
		public int WinnerEntryResultStatusID
		{
			get
			{
				return this._winnerEntryResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.WinnerEntryResultStatusID, ref this._winnerEntryResultStatusID, value);
			}
		}

		/// <summary>
		/// Gets or sets the second entry result status ID.
		/// </summary>
		/// <value>
		/// The second entry result status ID.
		/// </value>
		public int SecondEntryResultStatusID
		{
			get
			{
				return this._secondEntryResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.SecondEntryResultStatusID, ref this._secondEntryResultStatusID, value);
			}
		}

		/// <summary>
		/// Gets or sets the winner entry result status.
		/// </summary>
		/// <value>
		/// The winner entry result status.
		/// </value>
		public Catalogue.Data.Contracts.EntryResultStatus WinnerEntryResultStatus
		{
			get
			{
				return this._winnerEntryResultStatus;
			}
			set
			{
				// Null is ignored. The ID is set first so that its change notification is raised,
				// while the object itself raises no notification.
				if (value != null)
				{
					this.WinnerEntryResultStatusID = value.EntryResultStatusID;
					this._winnerEntryResultStatus = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the second entry result status.
		/// </summary>
		/// <value>
		/// The second entry result status.
		/// </value>
		public Catalogue.Data.Contracts.EntryResultStatus SecondEntryResultStatus
		{
			get
			{
				return this._secondEntryResultStatus;
			}
			set
			{
				if (value != null)
				{
					// Same rule as the winner: null is ignored and only the ID notifies.
					this.SecondEntryResultStatusID = value.EntryResultStatusID; 
					this._secondEntryResultStatus = value;
				}

			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [is complete].
		/// </summary>
		/// <value>
		///   <c>true</c> if [is complete]; otherwise, <c>false</c>.
		/// </value>
		public bool IsComplete { get; set; }
		#endregion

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
