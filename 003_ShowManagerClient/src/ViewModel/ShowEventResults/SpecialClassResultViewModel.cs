/*
 * Shows one special class on the show-event results screen, built from a Class and the client
 * domain model. OnLoad takes the export data's special-class entries for this ClassID and maps
 * them to EntryResult objects with AutoMapper. The place and reset commands change
 * SpecialClassPlaceNumber, send SpecialClassResultPlaceChanged and raise IsComplete. The
 * IsComplete getter first pushes dirty entries into the domain model with ApplyChanges and then
 * asks the domain model whether the class is complete. A registered ExcludeChanged listener sets
 * an entry's status to ID 1 or ID 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using AutoMapper;
using ShowManager.Client.Data;
using ShowManager.Client.Model;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Messages;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace ShowManager.Client.ViewModel.ShowEventResults
{
    public class SpecialClassResultViewModel : NotifyPropertyBaseClass
	{
        bool _isLoaded;
		SmClientDomainModel _clientDomainModel;
		/// <summary>
		/// Guards ApplyChanges so that a call made while it is already running returns 0 at once.
		/// </summary>
		bool _inApplyChanges;
        List<EntryResult> _entryList;
        string _breedName;

		public int SequenceOrder { get; set; }
		public Class SpecialClass { get; set; }
		public List<EntryResultStatus> EntryResultStatusList { get; set; }

		/// <summary>
		/// The listener is registered before any entries are loaded, so ExcludeChanged messages
		/// that arrive before OnLoad find no matching entry and are ignored.
		/// </summary>
		public SpecialClassResultViewModel(SmClientDomainModel clientDomainModel, Class specialClass)
        {
			ClassID = specialClass.ClassID;
			Title = specialClass.ClassName;
			SequenceOrder = specialClass.SequenceOrder;
			SpecialClass = specialClass;
			_clientDomainModel = clientDomainModel;
			EntryResultStatusList = _clientDomainModel.EventExportData.EntryResultStatusList;

			RegisterListeners();
			_isLoaded = true;
		}

        public void OnLoad()
        {
            _isLoaded = false;
            // Replaces the whole list, so the previous EntryResult objects and their dirty flags
            // are dropped; call ApplyChanges first to keep pending edits.
            Entries = Mapper.Map<List<EntryExport>, List<EntryResult>>(
                        _clientDomainModel.EventExportData.GetSpecialClassEntryList()
                        .Where(x => x.Class.ClassID == ClassID)
                        .ToList());

            _isLoaded = true;
        }

        public int ApplyChanges()
        {
			if (!_inApplyChanges)
			{
				_inApplyChanges = true;
				// Only entries flagged IsDirty are sent; with five entries of which two are dirty,
				// the method returns 2.
				var entries = Entries.Where(x => x.IsDirty).ToList();
				_clientDomainModel.UpdateEntryContractFromModelList(entries);
            	_inApplyChanges = false;

				return entries.Count();
			}

			return 0;
        }

        public List<EntryResult> Entries
        {
            get
            {
                // The getter creates an empty list on demand, so Entries is never null.
                if (_entryList == null)
                {
                    _entryList = new List<EntryResult>();
                }
                return _entryList;
            }
            set
            {
                _entryList = value;
            }
        }

		public void ShowMessageBox(string content, string caption, Action<MessageBoxResult> callBack, MessageBoxImage icon = MessageBoxImage.Asterisk, MessageBoxButton button = MessageBoxButton.OK)
		{

			// Sent as a DialogMessage on the default messenger; the callback receives the button
			// the user chose.
			var message = new DialogMessage(content, callBack)
			{
				Button = button,
				Caption = caption,
				Icon = icon
			};
			GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(message);
		}

		public void RegisterListeners()
		{
			Messenger.Default.Register<ExcludeChanged>(this, (r) => OnExcludeChanged(r));
		}

		void OnExcludeChanged(ExcludeChanged r)
		{
			if (r.ClassID == ClassID && Entries != null)
			{
				// Matches on both class and entry ID.
				var entry = Entries.Where(ee => ee.ClassID == r.ClassID && ee.EventEntryID == r.EventEntryID).FirstOrDefault();

				if (entry != null)
				{
					EntryResultStatus status = null;
					if (r.Exclude)
					{
						// Excluding maps to status ID 1 and including maps to status ID 0.
						status = EntryResultStatusList.Where(x => x.EntryResultStatusID == 1).FirstOrDefault();
					}
					else
					{
						status = EntryResultStatusList.Where(x => x.EntryResultStatusID == 0).FirstOrDefault();
					}


					var statusId = status.EntryResultStatusID;
					// Assigns only when the ID differs, so an unchanged status is not set again.
					if (statusId != entry.EntryResultStatusID)
					{
						entry.EntryResultStatus = status;
					}
				}
			}
		}

		 public bool IsComplete 
		{ 
			get {
                // Reading the property saves dirty entries as a side effect, so each
                // RaisePropertyChanged for IsComplete also causes a save when the bound view reads
                // it again.
                ApplyChanges();
                return _clientDomainModel.IsSpecialClassComplete(ClassID);
			} 
		}

		 public int ClassID { get; set; }

        public string BreedName
        {
            get
            {
                // Returns the special class's name, not a breed.
                return SpecialClass.ClassName;
            }
        }

        RelayCommand<string> _navigationCommand;
		public RelayCommand<string> NavigationCommand
        {
            get
            {
                if (_navigationCommand == null)
                {
                    _navigationCommand = new RelayCommand<string>(
                        (exec) =>
                        {
							// Only "SaveChanges" has an effect; it sends SaveChangesMessage(true).
							if (exec == "SaveChanges")
							{
								Messenger.Default.Send(new SaveChangesMessage(true));
							}
                        },
                        (canExec) =>
                        {
                            return true;
                        }
                        );
                }
                return _navigationCommand;
            }
        }

        RelayCommand<EntryResult> _selectedClassCommand;
		RelayCommand _resetCounterCommand;

		
		public RelayCommand<EntryResult> SelectedClassCommand
        {
			get
			{
				if (_selectedClassCommand == null)
				{
					_selectedClassCommand = new RelayCommand<EntryResult>(
						(exec) =>
						{
							// The next place is one above the highest; if the highest place is 2,
							// this entry gets 3, and the first pick gets 1.
							var placeNumber = Entries.Max(x => x.SpecialClassPlaceNumber);
							exec.SpecialClassPlaceNumber = placeNumber + 1;
							Messenger.Default.Send<SpecialClassResultPlaceChanged>(new SpecialClassResultPlaceChanged(ClassID));
							RaisePropertyChanged(() => IsComplete);
						},
						(canExec) =>
						{
							// A null parameter leaves the command enabled; entries already placed
							// or marked absent cannot be picked.
							return (canExec == null) || (canExec.SpecialClassPlaceNumber <= 0 && !canExec.IsAbsent);
						});
				}
				return _selectedClassCommand;
			}
		}

		public RelayCommand ResetCounterCommand
		{
			get
			{
				if (_resetCounterCommand == null)
				{
					_resetCounterCommand = new RelayCommand(
						() =>
						{
							// Clears every entry's special-class place; result statuses are left
							// as they are.
							Entries.ForEach(e =>
							{
								e.SpecialClassPlaceNumber = 0;
							});

							Messenger.Default.Send<SpecialClassResultPlaceChanged>(new SpecialClassResultPlaceChanged(ClassID));
							RaisePropertyChanged(() => IsComplete);
						},

						() =>
						{
							// Enabled while any entry holds a special-class place.
							return Entries.Count(x => x.SpecialClassPlaceNumber != 0) > 0;
						}
						);
				}
				return _resetCounterCommand;
			}
		}
		public string Title { get; private set; }
    }
}
