/*
 * Adds a HasWinner check to lists of entry results.
 */
using ShowManager.Client.Model;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel.ShowEventResults
{
    public static class ResultsExtensions
    {
        /// <summary>
        /// True when any entry holds class place 1; an empty list gives false.
        /// </summary>
        public static bool HasWinner(this List<EntryResult> results)
        {
            return results.Where(r => r.ClassPlaceNumber == 1).ToList().Count > 0;
        }
    }
}
