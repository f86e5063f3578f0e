namespace ShowManager.Client.Model
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Windows;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.Command;


	/// <summary>
	/// One reviewable change found in imported entry data. AcceptChanges and MapChange are kept
	/// mutually exclusive.
	/// </summary>
	public class ImportEventAction : NotifyPropertyBaseClass
	{
		private bool _acceptChanges;
		private bool _mapChange;
		private string _mappingValue;
		private List<ImportEventUpdateActionDetail> _importActionDetails;

		public ImportEventAction()
		{
			this.Executed = false;
		}

		public ImportEventAction(int actionGroupID, string actionTypeName)
		{
			this.ActionGroupID = actionGroupID;
			this.ActionTypeName = actionTypeName;
			// Only groups 1 to 4 are valid, and any other value throws.
			switch (actionGroupID)
			{
				case Constants.ActionGroupIDs.Dogs:
					this.ActionGroupName = "Dogs";
					break;
				case Constants.ActionGroupIDs.Entries:
					this.ActionGroupName = "Entries";
					break;
				case Constants.ActionGroupIDs.Breed:
					this.ActionGroupName = "Breed";
					break;
				case Constants.ActionGroupIDs.Class:
					this.ActionGroupName = "Class";
					break;
				default:
					throw new NotImplementedException(string.Format("ActionGroupID: {0} not implemented", actionGroupID));
			}
		}

		public int ActionGroupID { get; private set; }
		public string ActionGroupName { get; private set; }
		public int SequenceOrder { get; set; }
		public string ActionTypeName { get; set; }
		public string ActionKey { get; set; }
		public string ActionTitle { get; set; }
		public string ActionDetails { get; set; }
		public object ChangedObject { get; set; }

		public bool Executed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [automatic apply].
		/// </summary>
		/// <value>
		/// <c>true</c> if [automatic apply]; otherwise, <c>false</c>.
		/// </value>
		public bool AutoApply { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether [accept changes].
		/// </summary>
		/// <value>
		/// <c>true</c> if [accept changes]; otherwise, <c>false</c>.
		/// </value>
		public bool AcceptChanges
		{
			get { return this._acceptChanges; }
			set
			{
				this._acceptChanges = value;

				this.RaisePropertyChanged(() => this.AcceptChanges);
				// Accepting clears MapChange, whose setter does nothing more when given false, so
				// the two setters do not recurse.
				if (this._acceptChanges)
				{
					if (this._mapChange != !this._acceptChanges) this.MapChange = !this._acceptChanges;
				}
				if (this._acceptChanges)
				{
					// Accepting marks every detail for applying. Setting false leaves the details
					// unchanged.
					this.ImportActionsDetails.ForEach(d => d.ApplyChange = true);

				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [map change].
		/// </summary>
		/// <value>
		/// <c>true</c> if [map change]; otherwise, <c>false</c>.
		/// </value>
		public bool MapChange
		{
			get
			{
				return this._mapChange;
			}
			set
			{
				this._mapChange = value;

				this.RaisePropertyChanged(() => this.MapChange);
				if (this._mapChange)
				{
					// Mapping clears AcceptChanges and then marks every detail as not applied.
					if (this._acceptChanges != !this._mapChange) this.AcceptChanges = !this._mapChange;
				}


				if (this._mapChange)
				{
					this.ImportActionsDetails.ForEach(d => d.ApplyChange = false);
				}
			}
		}

		/// <summary>
		/// Gets or sets the change details.
		/// </summary>
		/// <value>
		/// The change details.
		/// </value>
		public List<ImportEventUpdateActionDetail> ImportActionsDetails
		{
			get
			{
				// The list is created on first read, so this never returns null unless null was
				// assigned.
				if (this._importActionDetails == null)
					this._importActionDetails = new List<ImportEventUpdateActionDetail>();

				return this._importActionDetails;
			}
			set
			{
				this._importActionDetails = value;
			}
		}

		/// <summary>
		/// Gets the not executed import actions details.
		/// </summary>
		/// <value>
		/// The not executed import actions details.
		/// </value>
		public List<ImportEventUpdateActionDetail> NotExecutedImportActionsDetails
		{
			get
			{
				// Returns a new list each time, so adding to the result does not affect the
				// action.
				return this.ImportActionsDetails.Where(x => x.Executed == false).ToList();
			}
		}

		/// <summary>
		/// Gets a value indicating whether there are import action details.
		/// </summary>
		/// <value>
		/// <c>true</c> if there are import action details; otherwise, <c>false</c>.
		/// </value>
		public bool HasImportActionDetails
		{
			get
			{
				return (this.ImportActionsDetails != null && this.ImportActionsDetails.Count > 0);
			}
		}


		/// <summary>
		/// Gets or sets the mapping value.
		/// </summary>
		/// <value>
		/// The mapping value.
		/// </value>
		public string MappingValue
		{
			get
			{
				return this._mappingValue;
			}
			set
			{
				this._mappingValue = value;
				this.RaisePropertyChanged(() => this.MappingValue);
			}
		}
	}

	/// <summary>
	/// One property difference in an import. ApplyChange and IgnoreChange are always kept opposite.
	/// </summary>
	public class ImportEventUpdateActionDetail : NotifyPropertyBaseClass
	{
		private bool _applyChange;
		private bool _ignoreChange;

		public ImportEventUpdateActionDetail(string displayName, string oldvalue, string newValue, string localDbPropertyName)
		{
			this.OldValue = oldvalue;
			this.NewValue = newValue;
			this.LocalDBPropertyName = localDbPropertyName;
			this.DisplayName = displayName;

		}

		public ImportEventUpdateActionDetail()
		{
		}

		public string DisplayName { get; set; }
		public string OldValue { get; set; }
		public string NewValue { get; set; }
		public string OverrideValue { get; set; }
		public string LocalDBPropertyName { get; set; }
		public bool Executed { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether [apply change].
		/// </summary>
		/// <value>
		/// <c>true</c> if [apply change]; otherwise, <c>false</c>.
		/// </value>
		public bool ApplyChange
		{
			get
			{
				return this._applyChange;
			}
			set
			{
				this._applyChange = value;
				this.RaisePropertyChanged(() => this.ApplyChange);
				// The guard stops the two setters from calling each other once the values are
				// already opposite.
				if (this._ignoreChange != !this._applyChange) this.IgnoreChange = !this._applyChange;
			}
		}

		/// <summary>
		/// Gets or sets the old value lookup key.
		/// </summary>
		/// <value>
		/// The old value lookup key.
		/// </value>
		public string OldValueLookupKey { get; set; }

		/// <summary>
		/// Gets or sets the new value lookup key.
		/// </summary>
		/// <value>
		/// The new value lookup key.
		/// </value>
		public string NewValueLookupKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [ignore change].
		/// </summary>
		/// <value>
		/// <c>true</c> if [ignore change]; otherwise, <c>false</c>.
		/// </value>
		public bool IgnoreChange
		{
			get
			{
				return this._ignoreChange;
			}
			set
			{
				this._ignoreChange = value;
				this.RaisePropertyChanged(() => this.IgnoreChange);
				if (this._applyChange != !this._ignoreChange) this.ApplyChange = !this._ignoreChange;
			}
		}

	}

}
