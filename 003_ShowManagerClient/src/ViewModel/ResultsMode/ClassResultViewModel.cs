using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Messages;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    /// <summary>
    /// One class in one sex of a breed section. Places are given in the order the entries are
    /// picked; every change is announced with a ClassPlaceChangedMessage, on which the sex
    /// rebuilds its challenge candidates, and a SaveChangesMessage.
    /// </summary>
    public class ClassResultViewModel : NotifyPropertyBaseClass, IDisposable
    {
        private bool _isComplete;
        private RelayCommand<int> _setPlaceCommand;
        private RelayCommand _resetCounterCommand;
        private RelayCommand<int> _excludeCommand;

        public int ClassID { get; set; }
        public int ClassIDForRunOff { get; set; }
        public string ClassName { get; set; }
        public string ClassShortName { get; set; }
        public string ClassNumber { get; set; }
        public int ClassSequenceOrder { get; set; }
        public string SpecialsName { get; set; }
        public bool EligibleForChallenge { get; set; }
        public bool FciShow { get; set; }
        public string DefaultQualification { get; set; }
        public string ClassGenderDisplayName { get; set; }
        public string GenderName { get; set; }
        public bool ExcludeFromSpecials { get; set; }
        public List<EntryResultStatus> EntryResultStatusList { get; set; }
        public List<CatalogueEntryViewModel> EntryResultList { get; set; } = new List<CatalogueEntryViewModel>();
        public GenderResultViewModel GenderResultViewModel { get; set; }

        public bool IsComplete
        {
            get { return _isComplete; }
            set
            {
                _isComplete = value;
                RaisePropertyChanged(() => IsComplete);
            }
        }

        /// <summary>
        /// The parameter is the EventEntryID. The entry gets the place after the highest given, and
        /// at an FCI show an entry with no qualification gets the default one.
        /// </summary>
        public RelayCommand<int> SetPlaceCommand => _setPlaceCommand ?? (_setPlaceCommand = new RelayCommand<int>(
            exec =>
            {
                var entry = GetCatalogueEntryViewModel(exec);
                entry.CatalogueEntryResultViewModel.ClassPlaceNumber = EntryResultList.Max(x => x.CatalogueEntryResultViewModel.ClassPlaceNumber) + 1;
                if (FciShow && string.IsNullOrEmpty(entry.CatalogueEntryResultViewModel.Qualification))
                    entry.CatalogueEntryResultViewModel.Qualification = DefaultQualification;
                OnPlaceChanged(entry);
            },
            canExec =>
            {
                // Only a present entry with no place yet can be placed.
                var entry = GetCatalogueEntryViewModel(canExec);
                if (entry == null || entry.CatalogueEntryResultViewModel == null)
                    return true;
                return entry.CatalogueEntryResultViewModel.ClassPlaceNumber == 0 && entry.CatalogueEntryResultViewModel.EntryResultStatusID == 0;
            }));

        /// <summary>
        /// The first use clears the places, a later use, once no places remain, the statuses.
        /// </summary>
        public RelayCommand ResetCounterCommand => _resetCounterCommand ?? (_resetCounterCommand = new RelayCommand(
            () =>
            {
                var placed = EntryResultList.Where(x => x.CatalogueEntryResultViewModel.ClassPlaceNumber > 0).ToList();
                if (placed.Any())
                    placed.ForEach(x => x.CatalogueEntryResultViewModel.ClassPlaceNumber = 0);
                else
                    EntryResultList.Where(x => x.CatalogueEntryResultViewModel.EntryResultStatusID > 0).ToList().ForEach(x => x.CatalogueEntryResultViewModel.Exclude = false);
                OnPlaceChanged(null);
            },
            () => EntryResultList.Any(x => x.CatalogueEntryResultViewModel.ClassPlaceNumber != 0 || x.CatalogueEntryResultViewModel.EntryResultStatusID != 0)));

        /// <summary>
        /// The parameter is the EventEntryID; each use turns the entry's exclusion (absent) over.
        /// A placed entry cannot be excluded.
        /// </summary>
        public RelayCommand<int> ExcludeCommand => _excludeCommand ?? (_excludeCommand = new RelayCommand<int>(
            exec =>
            {
                var entry = GetCatalogueEntryViewModel(exec);
                entry.CatalogueEntryResultViewModel.Exclude = !entry.CatalogueEntryResultViewModel.Exclude;
                OnPlaceChanged(entry);
            },
            canExec =>
            {
                var entry = GetCatalogueEntryViewModel(canExec);
                return entry == null || entry.CatalogueEntryResultViewModel.ClassPlaceNumber == 0;
            }));

        public CatalogueEntryViewModel GetCatalogueEntryViewModel(int eventEntryID)
        {
            return EntryResultList.FirstOrDefault(x => x.EventEntryID == eventEntryID);
        }

        /// <summary>
        /// Complete when no entry is left present, or one holds first place.
        /// </summary>
        public void CheckIsComplete()
        {
            if (!EntryResultList.Any(x => x.CatalogueEntryResultViewModel.EntryResultStatusID == 0))
            {
                IsComplete = true;
                return;
            }
            IsComplete = EntryResultList.Any(x => x.CatalogueEntryResultViewModel.ClassPlaceNumber == 1);
        }

        private void OnPlaceChanged(CatalogueEntryViewModel entry)
        {
            CheckIsComplete();
            Messenger.Default.Send(new ClassPlaceChangedMessage(GenderResultViewModel.BreedSectionID, GenderResultViewModel.BreedID, GenderResultViewModel.Gender,
                ClassID, entry?.EventEntryID ?? 0, entry?.CatalogueEntryResultViewModel.ClassPlaceNumber ?? 0));
            Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = GenderResultViewModel.BreedID });
        }

        public void Dispose()
        {
            EntryResultList.ForEach(x => x.Dispose());
            GenderResultViewModel = null;
        }
    }
}
