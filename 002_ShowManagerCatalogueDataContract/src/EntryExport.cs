using System;
using System.Linq;

namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// One catalogue entry of the event file with its dog, class and results.
    /// </summary>
    public class EntryExport : Blazor.Contracts.CatalogueEntryResult
    {
        private Class _classForRunOff;

        public int JudgeID { get; set; }
        public string JudgeName { get; set; }
        public int CatalogueSequenceOrder { get; set; }
        public int ShowManagerClassID { get; set; }
        public bool EligibleForCacib { get; set; }
        public Dog Dog { get; set; }
        public Class Class { get; set; }
        public EntryResultStatus EntryResultStatus { get; set; }

        /// <summary>
        /// The class the entry runs off in; an entry with none runs off in its own class.
        /// </summary>
        public Class ClassForRunOff
        {
            get { return _classForRunOff ?? Class; }
            set { _classForRunOff = value; }
        }

        /// <summary>
        /// Highest of the four point levels, so an entry counts only its best award.
        /// </summary>
        public int Points
        {
            get { return new[] { ShowPoints, GroupPoints, BreedPoints, GenderPoints }.Max(); }
        }

        /// <summary>
        /// True when the entry is placed in its class or in a special class.
        /// </summary>
        public bool HasResult()
        {
            return ClassPlaceNumber > 0 || SpecialClassPlaceNumber > 0;
        }
    }
}
