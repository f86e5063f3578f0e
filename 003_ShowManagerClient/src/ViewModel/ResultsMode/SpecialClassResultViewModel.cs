/*
 * Holds the result state of one special class in results mode: its entries with their result view
 * models, the available result statuses and a completion flag. Three commands change the entries:
 * toggling exclusion, giving the next place number, and clearing places or statuses. Each command
 * finds entries by EventEntryID through GetCatalogueEntryViewModel, then recomputes IsComplete
 * with CheckIsComplete, then sends SaveChangesMessage(false) on the default messenger.
 * EntryResultList must be set before any command runs, because every command reads it.
 */
using System.Collections.Generic;
using System.Windows;
using ShowManager.Client.Data;
using ShowManager.Client.Model;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Messages;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class SpecialClassResultViewModel : NotifyPropertyBaseClass
	{
		bool _isComplete;
		public int ClassID { get; set; }
		public string Title { get; set; }
		public List<EntryResultStatus> EntryResultStatusList { get; set; }
		public List<CatalogueEntryViewModel> EntryResultList { get; set; }

		/// <summary>
		/// Raises the change notification on every set, even when the value stays the same.
		/// </summary>
		public bool IsComplete
		{
			get { return _isComplete; }
			set
			{
				_isComplete = value;
				RaisePropertyChanged(() => IsComplete);
			}
		}

		RelayCommand<int> _excludeCommand;
		public RelayCommand<int> ExcludeCommand
		{
			get
			{
				if (_excludeCommand == null)
				{
					_excludeCommand = new RelayCommand<int>(
						(exec) =>
						{
							var entry = GetCatalogueEntryViewModel(exec);
							// Flips the flag, so running the command twice for the same entry
							// restores the earlier state.
							entry.CatalogueEntryResultViewModel.Exclude = !entry.CatalogueEntryResultViewModel.Exclude;
							CheckIsComplete();

							Messenger.Default.Send(new SaveChangesMessage(false));
						},
						(canExec) =>
						{
							// An entry that already holds a special-class place cannot be
							// excluded; an ID that matches no entry leaves the command enabled.
							var entry = GetCatalogueEntryViewModel(canExec);
							if (entry == null)
								return true;

							if (entry.CatalogueEntryResultViewModel.SpecialClassPlaceNumber > 0)
								return false;

							return true;

						});
				}
				return _excludeCommand;
			}
		}

		RelayCommand _resetCounterCommand;
		public RelayCommand ResetCounterCommand
		{
			get
			{
				if (_resetCounterCommand == null)
				{
					_resetCounterCommand = new RelayCommand(
						() =>
						{
							// Resets in two stages: if any entry is placed, only place numbers are
							// cleared; only when none is placed are statuses cleared. Example: two
							// placed entries and one with a status need two runs, first to zero
							// the places and then to reset the status.
							var placedEntries = EntryResultList.Where(x => x.CatalogueEntryResultViewModel.SpecialClassPlaceNumber > 0).ToList();
							if (placedEntries.Any())
							{
								placedEntries.ForEach(e =>
								{
									e.CatalogueEntryResultViewModel.SpecialClassPlaceNumber = 0;
								});
							}
							else
							{
								var entriesWithStatus = EntryResultList.Where(x => x.CatalogueEntryResultViewModel.EntryResultStatusID > 0).ToList();
								entriesWithStatus.ForEach(entry =>
								{
									entry.CatalogueEntryResultViewModel.EntryResultStatusID = 0;
									// Looks the status object up again by the new ID 0, so the
									// reference agrees with the ID; it is null if the list has no
									// status with ID 0.
									entry.CatalogueEntryResultViewModel.EntryResultStatus = EntryResultStatusList.Where(x => x.EntryResultStatusID == entry.CatalogueEntryResultViewModel.EntryResultStatusID).FirstOrDefault();
								});
							}

							CheckIsComplete();
							Messenger.Default.Send(new SaveChangesMessage(false));
						},

						() =>
						{
							// Enabled while any entry still has a place or a status.
							return EntryResultList.Any(x => x.CatalogueEntryResultViewModel.SpecialClassPlaceNumber != 0 || x.CatalogueEntryResultViewModel.EntryResultStatusID != 0);
						}
						);
				}
				return _resetCounterCommand;
			}
		}

		RelayCommand<int> _setPlaceCommand;
		public RelayCommand<int> SetPlaceCommand
		{
			get
			{
				if (_setPlaceCommand == null)
				{
					_setPlaceCommand = new RelayCommand<int>(
						(exec) =>
						{
							// The next place is one above the highest so far; with places 0, 1 and
							// 2 the entry gets 3, and with nothing placed it gets 1.
							var placeNumber = EntryResultList.Max(x => x.CatalogueEntryResultViewModel.SpecialClassPlaceNumber);
							GetCatalogueEntryViewModel(exec).CatalogueEntryResultViewModel.SpecialClassPlaceNumber = placeNumber + 1;
							CheckIsComplete();
							Messenger.Default.Send(new SaveChangesMessage(false));
						},
						(canExec) =>
						{
							// An unknown ID or a missing result model leaves the command enabled;
							// otherwise only an unplaced entry whose status ID is 0 can be placed.
							var entry = GetCatalogueEntryViewModel(canExec);

							if (entry == null || entry.CatalogueEntryResultViewModel == null)
								return true;

							if (entry.CatalogueEntryResultViewModel.SpecialClassPlaceNumber > 0)
								return false;

							return (entry.CatalogueEntryResultViewModel.EntryResultStatusID == 0);
						});
				}
				return _setPlaceCommand;
			}
		}

		public CatalogueEntryViewModel GetCatalogueEntryViewModel(int eventEntryID)
		{
			// Returns the first entry with that ID, or null when none matches.
			return EntryResultList.Where(x => x.EventEntryID == eventEntryID).FirstOrDefault();
		}

		internal void CheckIsComplete()
		{
			// When no entry has status ID 0, the class counts as complete, and an empty list
			// counts too. Otherwise it needs an entry at place 1; for example, with three entries,
			// one at status 1 and two unplaced at status 0, it stays incomplete until one of them
			// is placed.
			if (EntryResultList.Where(x => x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).ToList().Count == 0)
			{
				IsComplete = true;
				return;
			}

			IsComplete = EntryResultList.Any(x => x.CatalogueEntryResultViewModel.SpecialClassPlaceNumber == 1);
		}
	}
}
