using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Messages;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    /// <summary>
    /// One section of a breed (1 normal, 2 neuter): its sexes, best of breed (BreedPlaceNumber 1)
    /// and its reserve (2), and the class run-offs. Best of breed is chosen from the challenge
    /// winners of both sexes, the reserve from the other sex's winner and the reserve challenge of
    /// the winner's sex. The placed entries win their run-off class (ClassInBreed) automatically.
    /// </summary>
    public class BreedSectionResultViewModel : NotifyPropertyBaseClass, IDisposable
    {
        private ObservableCollection<CatalogueEntryViewModel> _winnerList;
        private ObservableCollection<CatalogueEntryViewModel> _secondList;
        private CatalogueEntryViewModel _winner;
        private CatalogueEntryViewModel _second;
        private RelayCommand<string> _clearPlacingCommand;
        private bool _isComplete;
        private bool _isRunOffComplete;

        public BreedSectionResultViewModel(int breedID, int breedSectionID)
        {
            BreedID = breedID;
            BreedSectionID = breedSectionID;

            // Messages are broadcast for every breed, so only this breed and section are handled.
            Messenger.Default.Register<GenderPlaceChangedMessage>(this, r =>
            {
                if (r.BreedID == BreedID && r.BreedSectionID == BreedSectionID)
                    SetWinnerList();
            });
            Messenger.Default.Register<ClassRunOffPlaceChangedMessage>(this, r =>
            {
                if (r.BreedID == BreedID && r.BreedSectionID == BreedSectionID)
                    CheckIsRunOffComplete();
            });
        }

        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public string BreedSectionName { get; set; }
        public string BreedSectionNameForBOB { get; set; }
        public string GeneralSpecialsType { get; set; }
        public bool FciShow { get; set; }
        public List<EntryResultStatus> EntryResultStatusList { get; set; }
        public List<GenderResultViewModel> GenderResultList { get; set; } = new List<GenderResultViewModel>();
        public List<ClassRunOffViewModel> ClassRunOffList { get; set; } = new List<ClassRunOffViewModel>();

        public ObservableCollection<CatalogueEntryViewModel> WinnerList => _winnerList ?? (_winnerList = new ObservableCollection<CatalogueEntryViewModel>());
        public ObservableCollection<CatalogueEntryViewModel> SecondList => _secondList ?? (_secondList = new ObservableCollection<CatalogueEntryViewModel>());

        public bool IsWinnerEnabled => WinnerList.Count > 0;
        public bool IsSecondEnabled => SecondList.Count > 0;

        /// <summary>
        /// Best of breed. A new winner clears every breed place and the reserve.
        /// </summary>
        public CatalogueEntryViewModel Winner
        {
            get => _winner;
            set
            {
                _winner = value;
                GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.BreedPlaceNumber > 0).ToList().ForEach(x =>
                {
                    x.CatalogueEntryResultViewModel.BreedPlaceNumber = 0;
                    x.CatalogueEntryResultViewModel.ClassInBreed = x.CatalogueEntryResultViewModel.ClassInBreedAutomatic = false;
                });
                if (_winner != null)
                {
                    _winner.CatalogueEntryResultViewModel.BreedPlaceNumber = 1;
                    SetClassInBreed(_winner);
                }
                _second = null;
                RaisePropertyChanged(() => Winner);
                RaisePropertyChanged(() => Second);
                SetSecondList();
                FillRunOffList();
                CheckIsComplete();
                Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID, CalcPoints = true });
            }
        }

        /// <summary>
        /// The reserve of best of breed; it needs a winner. It wins its run-off class only when that
        /// is not the winner's.
        /// </summary>
        public CatalogueEntryViewModel Second
        {
            get => _second;
            set
            {
                _second = value;
                GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.BreedPlaceNumber > 1).ToList().ForEach(x =>
                {
                    x.CatalogueEntryResultViewModel.BreedPlaceNumber = 0;
                    if (x.ClassIDForRunOff != _winner?.ClassIDForRunOff)
                        x.CatalogueEntryResultViewModel.ClassInBreed = x.CatalogueEntryResultViewModel.ClassInBreedAutomatic = false;
                });
                if (_second != null)
                {
                    _second.CatalogueEntryResultViewModel.BreedPlaceNumber = 2;
                    if (_second.ClassIDForRunOff != _winner.ClassIDForRunOff)
                        SetClassInBreed(_second);
                }
                RaisePropertyChanged(() => Second);
                FillRunOffList();
                CheckIsComplete();
                Messenger.Default.Send(new SaveChangesMessage(false) { BreedID = BreedID, CalcPoints = true });
            }
        }

        public bool IsComplete
        {
            get => _isComplete;
            set
            {
                _isComplete = value;
                RaisePropertyChanged(() => IsComplete);
            }
        }

        public bool IsRunOffComplete
        {
            get => _isRunOffComplete;
            set
            {
                _isRunOffComplete = value;
                RaisePropertyChanged(() => IsRunOffComplete);
            }
        }

        /// <summary>
        /// Takes "winner" or "second"; clearing the winner clears the reserve too.
        /// </summary>
        public RelayCommand<string> ClearPlacingCommand => _clearPlacingCommand ?? (_clearPlacingCommand = new RelayCommand<string>(
            x =>
            {
                if (x == "winner")
                    Winner = null;
                else
                    Second = null;
            },
            x => x == "winner" ? Winner != null : Second != null));

        /// <summary>
        /// Restores the stored places without any of the setters' resets or saves.
        /// </summary>
        public void SetWinnersForLoad()
        {
            _winner = GetEntryViewModelList().FirstOrDefault(x => x.CatalogueEntryResultViewModel.BreedPlaceNumber == 1);
            _second = GetEntryViewModelList().FirstOrDefault(x => x.CatalogueEntryResultViewModel.BreedPlaceNumber == 2);
            FillWinnerList();
            FillSecondList();
        }

        /// <summary>
        /// The challenge winners of both sexes, dogs first.
        /// </summary>
        public void FillWinnerList()
        {
            Refill(WinnerList, GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.GenderPlaceNumber == 1).OrderByDescending(x => x.Gender));
            RaisePropertyChanged(() => IsWinnerEnabled);
        }

        /// <summary>
        /// With a winner: the other sex's challenge winner and the reserve challenge of the winner's
        /// sex.
        /// </summary>
        public void FillSecondList()
        {
            Refill(SecondList, GetEntryViewModelList().Where(x => Winner != null && (x.Gender != Winner.Gender ? x.CatalogueEntryResultViewModel.GenderPlaceNumber == 1 : x.CatalogueEntryResultViewModel.GenderPlaceNumber == 2))
                .OrderByDescending(x => x.Gender));
            RaisePropertyChanged(() => IsSecondEnabled);
        }

        /// <summary>
        /// Brings a candidate list to the given entries without clearing it, so a choice bound to
        /// an entry that stays in the list is kept.
        /// </summary>
        private static void Refill(ObservableCollection<CatalogueEntryViewModel> list, IEnumerable<CatalogueEntryViewModel> entries)
        {
            var items = entries.ToList();
            list.Where(x => !items.Contains(x)).ToList().ForEach(x => list.Remove(x));
            items.Where(x => !list.Contains(x)).ToList().ForEach(x => list.Add(x));
        }

        /// <summary>
        /// After a challenge changed: places that lost their candidate are cleared, and a lone
        /// candidate is placed when the section has only one challenge entry (the winner) or only
        /// one reserve candidate.
        /// </summary>
        private void SetWinnerList()
        {
            FillWinnerList();
            if (Winner != null && !WinnerList.Contains(Winner))
                Winner = null;
            if (Winner == null && WinnerList.Count == 1 && GetEntryViewModelList().Count(x => x.EligibleForChallenge) == 1)
                Winner = WinnerList.First();
            SetSecondList();
            FillRunOffList();
            CheckIsComplete();
        }

        private void SetSecondList()
        {
            FillSecondList();
            if (Second != null && !SecondList.Contains(Second))
                Second = null;
            if (Winner != null && Second == null && SecondList.Count == 1)
                Second = SecondList.First();
        }

        /// <summary>
        /// The entry wins its run-off class in place of any other entry of that class.
        /// </summary>
        private void SetClassInBreed(CatalogueEntryViewModel entry)
        {
            GetEntryViewModelList().Where(x => x.ClassIDForRunOff == entry.ClassIDForRunOff && x.CatalogueEntryResultViewModel.ClassInBreed).ToList()
                .ForEach(x => x.CatalogueEntryResultViewModel.ClassInBreed = x.CatalogueEntryResultViewModel.ClassInBreedAutomatic = false);
            entry.CatalogueEntryResultViewModel.ClassInBreed = entry.CatalogueEntryResultViewModel.ClassInBreedAutomatic = true;
        }

        /// <summary>
        /// Each run-off lists the class winners whose run-off class it is, and shows the one that
        /// holds ClassInBreed, without the run-off's resets or saves.
        /// </summary>
        public void FillRunOffList()
        {
            var classWinners = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.ClassPlaceNumber == 1).OrderBy(x => x.CatalogueSequenceOrder).ToList();
            foreach (var runOff in ClassRunOffList)
            {
                Refill(runOff.WinnerList, classWinners.Where(x => x.ClassIDForRunOff == runOff.ClassID));
                runOff.SetWinner(runOff.WinnerList.FirstOrDefault(x => x.CatalogueEntryResultViewModel.ClassInBreed));
            }
            CheckIsRunOffComplete();
        }

        /// <summary>
        /// As SmClientDomainModel.IsBOBSectionComplete: one best of breed among the present
        /// challenge entries; with none, every class judged; otherwise each sex with present
        /// challenge entries has a status for its challenge.
        /// </summary>
        public void CheckIsComplete()
        {
            var challengeEntries = GetEntryViewModelList().Where(x => x.EligibleForChallenge && x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).ToList();
            if (challengeEntries.Count(x => x.CatalogueEntryResultViewModel.BreedPlaceNumber == 1) == 1)
                IsComplete = true;
            else if (challengeEntries.Count == 0)
                IsComplete = GenderResultList.SelectMany(x => x.ClassResultList).All(x => x.IsComplete);
            else
                IsComplete = GenderResultList.Where(g => challengeEntries.Any(x => x.Gender == g.Gender)).All(g => g.WinnerEntryResultStatusID > 0);
        }

        /// <summary>
        /// As SmClientDomainModel.IsBOBSectionRunOffComplete: every run-off class with a present
        /// entry has its winner.
        /// </summary>
        public void CheckIsRunOffComplete()
        {
            var present = GetEntryViewModelList().Where(x => x.CatalogueEntryResultViewModel.EntryResultStatusID == 0).ToList();
            IsRunOffComplete = ClassRunOffList.All(r => r.IsComplete || !present.Any(x => x.ClassIDForRunOff == r.ClassID));
        }

        public List<CatalogueEntryViewModel> GetEntryViewModelList()
        {
            return GenderResultList.SelectMany(x => x.GetEntryViewModelList()).ToList();
        }

        public void Dispose()
        {
            Messenger.Default.Unregister(this);
            GenderResultList.ForEach(x => x.Dispose());
            GenderResultList = new List<GenderResultViewModel>();
            ClassRunOffList = new List<ClassRunOffViewModel>();
        }
    }
}
