namespace ShowManager.Client.Model
{
	using System.Linq;
	using System.Windows;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.Command;
	using System.Linq.Expressions;
	using GalaSoft.MvvmLight.Messaging;
	using System.ComponentModel.DataAnnotations;
	using ShowManager.Client.Messages;


	/// <summary>
	/// Entry of one dog in one class with its placings, awards, points and status flags. Several
	/// setters cascade into other properties and send messenger notifications, so the order of
	/// assignments matters.
	/// </summary>
	public class EntryResult : NotifyValidatePropertyBaseClass
	{


		#region  --Properties--

		int _genderPoints;
		int _breedPoints;
		int _groupPoints;
		int _showPoints;
		int _entryResultStatusID;
		int _breedClassResultStatusID;
		int _groupResultStatusID;
		int _groupClassResultStatusID;
		int _showResultStatusID;
		int _showClassResultStatusID;
		string _comments;
		Catalogue.Data.Contracts.EntryResultStatus _entryResultStatus;
		bool _exclude;
		Visibility _exhibitNameVisiblility;
		Visibility _absentVisiblility;
		Visibility _placeVisiblility;
		Visibility _setplaceVisiblility;
		bool _challengePrinted;
		int _cacibPlaceNumber;
		string _qualification;
		bool _cacibPrinted;
		bool _a20Printed;
		int _specialClassPlaceNumber;
		int _classPlaceNumber;
		int _genderPlaceNumber;
		int __breedPlaceNumber;
		bool __classInBreed;
		bool _overallPuppyWinner;
		bool _overallGroupPuppyWinner;
		bool _overallShowPuppyWinner;
		int __groupPlaceNumber;
		bool __classInGroup;
		int _showPlaceNumber;
		bool _classInShow;
		bool _hasResult;
		bool _bestInBreed;
		bool _rupInBreed;

		public int EventID { get; set; }
		public int EventEntryID { get; set; }
		public int ClassID { get; set; }
		public Class Class { get; set; }
		public decimal EntryCost { get; set; }
		public string ReceiptNumber { get; set; }
		public string SourceCode { get; set; }
		public int DogID { get; set; }
		public Dog Dog { get; set; } //this is required for the grouping logic where we need to know gender
		public int ExhibitNumber { get; set; }
		public int CatalogueSequenceOrder { get; set; }
		public int EnvelopeNumber { get; set; }
		public bool Gender { get; set; }

		/// <summary>
		/// Highest of the four point values, so an entry counts only its best award. For example
		/// show 0, group 10, breed 6 and gender 4 gives 10.
		/// </summary>
		public int Points
		{
			get { return new int[] { this.ShowPoints, this.GroupPoints, this.BreedPoints, this.GenderPoints }.Max(); }
		}

		/// <summary>
		/// Gets or sets the gender points.
		/// </summary>
		/// <value>
		/// The gender points.
		/// </value>
		public int GenderPoints
		{
			get
			{
				return this._genderPoints;
			}
			set
			{
				// Points are capped at 25 on every level, so a larger input is stored as 25 and
				// nothing raises an error.
				if (value > 25) value = 25;
				this.SetPropertyField(() => this.GenderPoints, ref this._genderPoints, value);

				// Points depends on every level, so each point setter also announces it as
				// changed.
				this.RaisePropertyChanged("Points");
			}
		}

		/// <summary>
		/// Gets or sets the breed points.
		/// </summary>
		/// <value>
		/// The breed points.
		/// </value>
		public int BreedPoints
		{
			// Breed points never report less than gender points. A stored breed value of 0 with
			// gender 7 reads as 7.
			get
			{
				//do not return breed points if it is 0 or lest than gender points
				if (this._breedPoints > this.GenderPoints)
					return this._breedPoints;

				return this.GenderPoints;

			}
			set
			{
				if (value > 25) value = 25;
				this.SetPropertyField(() => this.BreedPoints, ref this._breedPoints, value);
				this.RaisePropertyChanged("Points");
			}
		}

		/// <summary>
		/// Gets or sets the group points.
		/// </summary>
		/// <value>
		/// The group points.
		/// </value>
		public int GroupPoints
		{
			get
			{
				return this._groupPoints;
			}
			set
			{
				if (value > 25) value = 25;
				this.SetPropertyField(() => this.GroupPoints, ref this._groupPoints, value);
				this.RaisePropertyChanged("Points");
			}
		}

		/// <summary>
		/// Gets or sets the show points.
		/// </summary>
		/// <value>
		/// The show points.
		/// </value>
		public int ShowPoints
		{
			get
			{
				return this._showPoints;
			}
			set
			{
				if (value > 25) value = 25;
				this.SetPropertyField(() => this.ShowPoints, ref this._showPoints, value);
				this.RaisePropertyChanged("Points");
			}
		}

		/// <summary>
		/// Clears the points.
		/// </summary>
		public void ClearPoints()
		{
			// GenderPoints is cleared first so that BreedPoints, which falls back to it, reads 0
			// once both are reset.
			this.GenderPoints = 0;
			this.BreedPoints = 0;
			this.GroupPoints = 0;
			this.ShowPoints = 0;
		}

		public int JudgeID { get; set; }
		public string JudgeName { get; set; }

		public int EntryResultStatusID
		{
			get
			{
				return this._entryResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.EntryResultStatusID, ref this._entryResultStatusID, value);
			}
		}

		/// <summary>
		/// Status IDs 2 and 3 on any breed, group or show level mark an award as withdrawn. Use the
		/// non-short-circuit | only on plain bool comparisons, where it gives the same result as
		/// ||.
		/// </summary>
		public bool AwardWithdrawn
		{
			get
			{

				if (this.BreedClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.BreedClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return true;
				}

				if (this.GroupResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.GroupResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return true;
				}

				if (this.GroupClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.GroupClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return true;
				}


				if (this.ShowResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.ShowResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return true;
				}
				if (this.ShowClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.ShowClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return true;
				}


				return false;
			}
		}

		/// <summary>
		/// Checks the levels in the same order as AwardWithdrawn and returns the first matching
		/// status ID, 2 or 3. It returns 0 when no award is withdrawn.
		/// </summary>
		public int AwardWithdrawnStatusID
		{
			get
			{

				if (this.BreedClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.BreedClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return this.BreedClassResultStatusID;
				}

				if (this.GroupResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.GroupResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return this.GroupResultStatusID;
				}

				if (this.GroupClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.GroupClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return this.GroupClassResultStatusID;
				}


				if (this.ShowResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.ShowResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return this.ShowResultStatusID;
				}
				if (this.ShowClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn
					| this.ShowClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
				{
					return this.ShowClassResultStatusID;
				}

				return 0;
			}
		}

		public int BreedClassResultStatusID
		{
			get
			{
				return this._breedClassResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.BreedClassResultStatusID, ref this._breedClassResultStatusID, value);
			}
		}
		public int GroupResultStatusID
		{
			get
			{
				return this._groupResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.GroupResultStatusID, ref this._groupResultStatusID, value);
			}
		}
		public int GroupClassResultStatusID
		{
			get
			{
				return this._groupClassResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.GroupClassResultStatusID, ref this._groupClassResultStatusID, value);
			}
		}
		public int ShowResultStatusID
		{
			get
			{
				return this._showResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.ShowResultStatusID, ref this._showResultStatusID, value);
			}
		}
		public int ShowClassResultStatusID
		{
			get
			{
				return this._showClassResultStatusID;
			}
			set
			{
				this.SetPropertyField(() => this.ShowClassResultStatusID, ref this._showClassResultStatusID, value);
			}
		}
		public string Comments
		{
			get
			{
				return this._comments;
			}
			set
			{
				this.SetPropertyField(() => this.Comments, ref this._comments, value);
			}
		}

		public Catalogue.Data.Contracts.EntryResultStatus EntryResultStatus
		{
			get
			{
				return this._entryResultStatus;
			}
			set
			{
				// A null assignment is ignored and the previous status object is kept.
				if (value != null)
				{
					this.SetPropertyField(() => this.EntryResultStatus, ref this._entryResultStatus, value, false);
					// Any nonzero status clears the class place and hides the place controls. A
					// status of 0 clears the place too but shows the controls.
					if (value.EntryResultStatusID > 0)
					{
						this.ClassPlaceNumber = 0;
						this.PlaceVisibility = Visibility.Hidden;
						this.SetPlaceVisibility = Visibility.Hidden;
					}
					else
					{
						this.ClassPlaceNumber = 0;
						this.PlaceVisibility = Visibility.Visible;
						this.SetPlaceVisibility = Visibility.Visible;
					}

					// The message goes out only when the ID really changes. It reads Dog.Breed and
					// Class, so both must be set before a status is assigned.
					if (this.EntryResultStatusID != value.EntryResultStatusID)
					{
						this.EntryResultStatusID = value.EntryResultStatusID;

						Messenger.Default.Send(new ResultPlaceChanged(this.Dog.Breed.BreedID,
																		this.Dog.Gender,
																		this.ClassID,
																		this.Dog.Breed.GroupID,
																		this.Class.BreedSectionID));
					}

					// A nonzero status excludes the entry and a status of 0 includes it again. The
					// Exclude setter then may clear the place and send its own message.
					if (this.EntryResultStatusID == 0)
					{
						this.Exclude = false;

					}
					else
					{
						this.Exclude = true;

					}

				}
			}
		}
		public bool IsAbsent
		{
			get
			{
				// EntryResultStatus must be assigned before this is read, because nothing here
				// checks it for null.
				return !this.EntryResultStatus.IncludeInPoints;
			}
		}
		public bool Exclude
		{
			get
			{
				return this._exclude;
			}
			set
			{
				// ExcludeChanged is sent only on an actual change and needs Dog.Breed to be set.
				if (this._exclude != value)
				{
					this._exclude = value;
					this.RaisePropertyChanged(() => this.Exclude);

					//notify if there are any messages
					Messenger.Default.Send(new Messages.ExcludeChanged(this.EventEntryID,
																		this.Dog.Breed.BreedID,
																		this.ClassID, this._exclude));
				}
				// Runs even when the value is unchanged, so an excluded entry always ends up with
				// no class place.
				if (this._exclude) this.ClassPlaceNumber = 0;


			}
		}
		public Visibility ExhibitNameVisibility
		{
			get
			{
				return this._exhibitNameVisiblility;
			}
			set
			{
				this._exhibitNameVisiblility = value;
				this.RaisePropertyChanged(() => this.ExhibitNameVisibility);
			}
		}
		public Visibility AbsentVisibility
		{
			get
			{
				return this._absentVisiblility;
			}
			set
			{
				this._absentVisiblility = value;
				this.RaisePropertyChanged(() => this.AbsentVisibility);
			}
		}
		public Visibility PlaceVisibility
		{
			get
			{
				return this._placeVisiblility;
			}
			set
			{
				this._placeVisiblility = value;
				this.RaisePropertyChanged(() => this.PlaceVisibility);
			}
		}
		public Visibility SetPlaceVisibility
		{
			get
			{
				return this._setplaceVisiblility;
			}
			set
			{
				this._setplaceVisiblility = value;
				this.RaisePropertyChanged(() => this.SetPlaceVisibility);
			}
		}
		public string ClassNumber { get; set; }
		public string ClassDescription { get; set; }
		public int ClassSequenceOrder { get; set; }

		public bool IsEntered { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [challenge printed].
		/// </summary>
		/// <value>
		///   <c>true</c> if [challenge printed]; otherwise, <c>false</c>.
		/// </value>
		public bool ChallengePrinted
		{
			get
			{
				return this._challengePrinted;
			}
			set
			{
				// The trailing false is passed to SetPropertyField, and the name is then raised
				// explicitly right after.
				this.SetPropertyField(() => this.ChallengePrinted, ref this._challengePrinted, value, false);
				this.RaisePropertyChanged("ChallengePrinted");
			}
		}

		/// <summary>
		/// Gets or sets the cacib place number.
		/// </summary>
		/// <value>
		/// The cacib place number.
		/// </value>
		public int CacibPlaceNumber
		{
			get
			{
				return this._cacibPlaceNumber;
			}
			set
			{
				this.SetPropertyField(() => this.CacibPlaceNumber, ref this._cacibPlaceNumber, value);
			}
		}

		/// <summary>
		/// Gets or sets the qualification.
		/// </summary>
		/// <value>
		/// The qualification.
		/// </value>
		public string Qualification
		{
			get
			{
				return this._qualification;
			}
			set
			{
				this.SetPropertyField(() => this.Qualification, ref this._qualification, value);
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether [cacib printed].
		/// </summary>
		/// <value>
		///   <c>true</c> if [cacib printed]; otherwise, <c>false</c>.
		/// </value>
		public bool CacibPrinted
		{
			get
			{
				return this._cacibPrinted;
			}
			set
			{
				this.SetPropertyField(() => this.CacibPrinted, ref this._cacibPrinted, value, false);
				this.RaisePropertyChanged("CacibPrinted");
			}
		}


		public bool A20Printed
		{
			get
			{
				return this._a20Printed;
			}
			set
			{
				this.SetPropertyField(() => this.A20Printed, ref this._a20Printed, value, false);
				this.RaisePropertyChanged("A20Printed");
			}
		}

		/// <summary>
		/// Gets or sets the special class place number.
		/// </summary>
		/// <value>
		/// The special class place number.
		/// </value>
		public int SpecialClassPlaceNumber
		{
			get { return _specialClassPlaceNumber; }
			set
			{
				this.SetPropertyField(() => this.SpecialClassPlaceNumber, ref this._specialClassPlaceNumber, value);
				// HasResult and the absent marker follow the last place number assigned. Setting
				// this to 0 shows the absent marker again even if ClassPlaceNumber is still set.
				this.HasResult = this._specialClassPlaceNumber > 0;
				if (this.HasResult && this._specialClassPlaceNumber > 0)
				{
					this.AbsentVisibility = Visibility.Hidden;
				}
				else
				{
					this.AbsentVisibility = Visibility.Visible;
				}
			}
		}


		/// <summary>
		/// Gets or sets the class place number.
		/// </summary>
		/// <value>
		/// The class place number.
		/// </value>
		public int ClassPlaceNumber
		{
			get { return _classPlaceNumber; }
			set
			{
				this.SetPropertyField(() => this.ClassPlaceNumber, ref this._classPlaceNumber, value);
				// Any positive place means a result and hides the absent marker. A place of 0 or
				// less shows it.
				this.HasResult = this._classPlaceNumber > 0;
				if (this.HasResult && this._classPlaceNumber > 0)
				{
					this.AbsentVisibility = Visibility.Hidden;
				}
				else
				{
					this.AbsentVisibility = Visibility.Visible;
				}

			}
		}

		/// <summary>
		/// Gets or sets the gender place number.
		/// </summary>
		/// <value>
		/// The gender place number.
		/// </value>
		public int GenderPlaceNumber
		{
			get
			{
				return this._genderPlaceNumber;
			}
			set
			{
				this.SetPropertyField(() => this.GenderPlaceNumber, ref this._genderPlaceNumber, value);
			}
		}

		/// <summary>
		/// Gets or sets the breed place number.
		/// </summary>
		/// <value>
		/// The breed place number.
		/// </value>
		public int BreedPlaceNumber
		{
			get
			{
				return this.__breedPlaceNumber;
			}
			set
			{
				this.SetPropertyField(() => this.BreedPlaceNumber, ref this.__breedPlaceNumber, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [class in breed].
		/// </summary>
		/// <value>
		///   <c>true</c> if [class in breed]; otherwise, <c>false</c>.
		/// </value>
		public bool ClassInBreed
		{
			get
			{
				return this.__classInBreed;
			}
			set
			{
				this.SetPropertyField(() => this.ClassInBreed, ref this.__classInBreed, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating Overall Puppy Winner.
		/// </summary>
		/// <value>
		///   <c>true</c> if [overall puppy winner]; otherwise, <c>false</c>.
		/// </value>
		public bool OverallPuppyWinner
		{
			get
			{
				return this._overallPuppyWinner;
			}
			set
			{
				this.SetPropertyField(() => this.OverallPuppyWinner, ref this._overallPuppyWinner, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating Overall Group Puppy Winner.
		/// </summary>
		/// <value>
		///   <c>true</c> if [overall group puppy winner]; otherwise, <c>false</c>.
		/// </value>
		public bool OverallGroupPuppyWinner
		{
			get
			{
				return this._overallGroupPuppyWinner;
			}
			set
			{
				this.SetPropertyField(() => this.OverallGroupPuppyWinner, ref this._overallGroupPuppyWinner, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating Overall Show Puppy Winner.
		/// </summary>
		/// <value>
		///   <c>true</c> if [overall show puppy winner]; otherwise, <c>false</c>.
		/// </value>
		public bool OverallShowPuppyWinner
		{
			get
			{
				return this._overallShowPuppyWinner;
			}
			set
			{
				this.SetPropertyField(() => this.OverallShowPuppyWinner, ref this._overallShowPuppyWinner, value);
			}
		}

		/// <summary>
		/// Gets or sets the group place number.
		/// </summary>
		/// <value>
		/// The group place number.
		/// </value>
		public int GroupPlaceNumber
		{
			get
			{
				return this.__groupPlaceNumber;
			}
			set
			{
				this.SetPropertyField(() => this.GroupPlaceNumber, ref this.__groupPlaceNumber, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [class in group].
		/// </summary>
		/// <value>
		///   <c>true</c> if [class in group]; otherwise, <c>false</c>.
		/// </value>
		public bool ClassInGroup
		{
			get
			{
				return this.__classInGroup;
			}
			set
			{
				this.SetPropertyField(() => this.ClassInGroup, ref this.__classInGroup, value);
			}
		}



		/// <summary>
		/// Gets or sets the show place number.
		/// </summary>
		/// <value>
		/// The show place number.
		/// </value>
		public int ShowPlaceNumber
		{
			get
			{
				return this._showPlaceNumber;
			}
			set
			{
				this.SetPropertyField(() => this.ShowPlaceNumber, ref this._showPlaceNumber, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [class in show].
		/// </summary>
		/// <value>
		///   <c>true</c> if [class in show]; otherwise, <c>false</c>.
		/// </value>
		public bool ClassInShow
		{
			get
			{
				return this._classInShow;
			}
			set
			{
				this.SetPropertyField(() => this.ClassInShow, ref this._classInShow, value);
			}
		}

		public string DisplayForChallenge
		{
			get
			{
				// Requires Class to be set. DisplayNumberGenderClass also requires Dog.
				return string.Format("{0} {1}", this.ExhibitNumber, this.Class.ShortName);
			}
		}

		public string DisplayNumberGenderClass
		{
			get
			{
				return string.Format("{0} {1} {2}", this.ExhibitNumber, this.Dog.DogGenderName, Class.ShortName);
			}
		}



		public string DisplayNumberGender
		{
			get { return string.Format("{0} {1}", this.ExhibitNumber, this.Dog.DogGenderName); }
		}

		/// <summary>
		/// Refreshes the type of the gender result.
		/// </summary>
		public void RefreshGenderResult()
		{
			// Only ever sets flags to true. Places other than 1 or 2 leave the existing flags as
			// they are.
			if (this.BreedPlaceNumber == 1) this.BestInBreed = true;
			else if (this.BreedPlaceNumber == 2) this.RupInBreed = true;

		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has result.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has result; otherwise, <c>false</c>.
		/// </value>
		public bool HasResult
		{
			get
			{
				return this._hasResult;
			}
			set
			{
				this.SetPropertyField(() => this.HasResult, ref this._hasResult, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [best in breed].
		/// </summary>
		/// <value>
		///   <c>true</c> if [best in breed]; otherwise, <c>false</c>.
		/// </value>
		public bool BestInBreed
		{
			get
			{
				return this._bestInBreed;
			}
			set
			{
				// Setting false resets BreedPlaceNumber to 0 even when the place came from
				// RupInBreed.
				this._bestInBreed = value;
				this.RaisePropertyChanged(() => this.BestInBreed);
				if (value)
				{
					this.BreedPlaceNumber = 1;
				}
				else
				{
					this.BreedPlaceNumber = 0;
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether [rup in breed].
		/// </summary>
		/// <value>
		///   <c>true</c> if [rup in breed]; otherwise, <c>false</c>.
		/// </value>
		public bool RupInBreed
		{
			get
			{
				return this._rupInBreed;
			}
			set
			{
				// Setting false clears BreedPlaceNumber even if it is 1, and BestInBreed is not
				// updated to match.
				this._rupInBreed = value;
				this.RaisePropertyChanged(() => this.RupInBreed);
				if (value)
				{
					this.BreedPlaceNumber = 2;
				}
				else
				{
					this.BreedPlaceNumber = 0;
				}
			}
		}

		#endregion





	}
}
