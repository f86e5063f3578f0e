/*
 * Holds a breed's best-of-breed choice between the dog and bitch results, both merged into one
 * list at construction. Gender winners are the entries with gender place 1. Selecting a winner
 * moves the best-in-breed flag and breed points to that entry. Resetting clears the placings and
 * the cached winner. Gender seconds are then offered only from the same gender as the winner.
 */
using System.Collections.Generic;
using System.Linq;
using ShowManager.Client.Model;
using GalaSoft.MvvmLight.Command;
using System;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Messages;
using ShowManager.Catalogue.Data.Contracts;

namespace ShowManager.Client.ViewModel.ShowResults
{
    public class BestOfBreedResultViewModel_dnu : NotifyValidatePropertyBaseClass
    {
        private List<EntryResult> _dogResults;
        private List<EntryResult> _bitchResults;
        private List<EntryResult> _allGenderEntries;
        private EntryResult _winner;
        private RelayCommand _resetPlacingsCommand;
        private RelayCommand<EntryResult> _selectWinnerCommand;

        public BestOfBreedResultViewModel_dnu(List<EntryResult> dogResults, List<EntryResult> bitchResults)
        {
            _dogResults = dogResults;
            _bitchResults = bitchResults;

            // Union drops any entry that compares equal to one already taken, so a result present
            // in both lists is counted once by Points and the other queries.
            _allGenderEntries = _dogResults.Union(_bitchResults).ToList();
        }

        public List<EntryResult> GenderWinners
        {
            get
            {
                return _allGenderEntries.Where(x => x.GenderPlaceNumber == 1).ToList();
            }
        }

        public List<EntryResult> GenderSeconds
        {
            get
            {
                // Returns null rather than an empty list, both when no winner is chosen and when
                // the winner's gender has no second place.
                if (Winner == null)
                {
                    return null;
                }

                List<EntryResult> seconds = _allGenderEntries.Where(x => x.GenderPlaceNumber == 2 && x.Dog.Gender == Winner.Dog.Gender).ToList();

                if (seconds.Count == 0)
                {
                    return null;
                }

                return seconds;

            }
        }

        public EntryResult Winner
        {
            get
            {
                // The winner is cached, and only filled from the best-in-breed flag while the
                // cache is empty. After a reset clears it, the next read looks at the flags again.
                if (_winner == null)
                {
                    _winner = GenderWinners.Where(x => x.BestInBreed).FirstOrDefault();
                }
                return _winner;
            }
        }

        public int Points
        {
            get
            {
                // Every present entry in a class included in best of breed counts one point, plus
                // a base of 5, capped at 25. For example, 12 such entries give 17 points, and 22
                // entries would give 27, so 25 is returned.
                int pts = _allGenderEntries.Where(x => !x.IsAbsent && x.Class.IncludeInBestOfBreed).Count() + 5;
                if (pts <= 25)
                {
                    return pts;
                }

                return 25;
            }
        }

        public RelayCommand ResetPlacingsCommand
        {
            get
            {
                if (_resetPlacingsCommand == null)
                {
                    _resetPlacingsCommand = new RelayCommand(() =>
                    {
                        GenderWinners.ForEach(e =>
                        {
                            e.BestInBreed = false;
                            e.RupInBreed = false;
                            e.ClearPoints();
                        });
                        _winner = null;
                        RaisePropertyChanged(() => GenderSeconds);
                    }, () => GenderWinners.Count(x => x.BestInBreed || x.RupInBreed) > 0);
                }
                return _resetPlacingsCommand;
            }
        }

        public RelayCommand<EntryResult> SelectWinnerCommand
        {
            get
            {
                if (_selectWinnerCommand == null)
                {
                    _selectWinnerCommand = new RelayCommand<EntryResult>(entry =>
                    {
                        // The previous winner loses best of breed and its breed points. The
                        // argument must not be null, because BestInBreed and BreedPoints are set
                        // on it straight away.
                        GenderWinners.Where(e => e.BestInBreed).ToList().ForEach(e =>
                        {
                            e.BestInBreed = false;
                            e.BreedPoints = 0;
                        });
                        _winner = entry;
                        _winner.BestInBreed = true;
                        // Points is read at selection time, so marking entries absent afterwards
                        // does not change points already awarded.
                        _winner.BreedPoints = Points;
                        RaisePropertyChanged(() => GenderSeconds);
                    }, entry => true);
                }
                return _selectWinnerCommand;
            }
        }
    }
}
