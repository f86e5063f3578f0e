/*
 * Result for one breed section and gender at an event, with winner status IDs, timestamps, and
 * dirty and result flags mirrored as 0/1 integers. Id and the string key are both built from the
 * same four fields.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class BreedGenderSectionResult
    {
        private bool _isDirty;
        private bool _isResult;

        public int EventID { get; set; }
        /// <summary>
        /// Joins the four parts as digits and parses the result. EventID 12, BreedID 3,
        /// BreedSectionID 1 and Gender true give "12311", so 12311. Convert.ToInt64 throws
        /// OverflowException when the joined digits exceed the Int64 range.
        /// </summary>
        public long Id => Convert.ToInt64($"{EventID}{BreedID}{BreedSectionID}{(Gender ? 1 : 0)}");
        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public bool Gender { get; set; }

        public int WinnerEntryResultStatusID { get; set; }
        public int SecondEntryResultStatusID { get; set; }
        public int CacibWinnerEntryResultStatusID { get; set; }
        public int CacibSecondEntryResultStatusID { get; set; }

        public DateTime? ServerModifiedDateTime { get; set; }
        public DateTime? StewardModifiedDateTime { get; set; }
        public DateTime? ClientModifiedDateTime { get; set; }

        /// <summary>
        /// The setter mirrors the flag into IsDirtyInt as 1 or 0, and IsResult does the same with
        /// IsResultInt. Writing the Int properties does not change the flags.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                if (value)
                    IsDirtyInt = 1;
                else
                    IsDirtyInt = 0;
            }
        }
        public int IsDirtyInt { get; set; }

        public bool IsResult
        {
            get { return _isResult; }
            set
            {
                _isResult = value;
                if (value)
                    IsResultInt = 1;
                else
                    IsResultInt = 0;
            }
        }

        public int IsResultInt { get; set; }

        /// <summary>
        /// The key of this section's stored result, "{EventID}.{BreedID}.{BreedSectionID}.{1 for
        /// dogs, 0 for bitches}", e.g. "12.3.1.1".
        /// </summary>
        public string GetBreedGenderSectionKey()
        {
            return $"{EventID}.{BreedID}.{BreedSectionID}.{(Gender ? 1 : 0)}";
        }
    }
}
