/*
 * Shared fields for a stored result row: identity keys, dirty and result flags mirrored as 0/1
 * integers, three modified timestamps, and check-in state.
 */
using System;
namespace ShowManager.Blazor.Contracts
{
    public class BaseResult
    {
        private bool _isDirty;
        private bool _isResult;

        // Primary
        public int? Id { get; set; }
        public int UserID { get; set; }
        public int EventID { get; set; }
        public int EventEntryID { get; set; }
        public int ExhibitNumber { get; set; }
        public int ClassID { get; set; }
        public string ClassCode { get; set; }

        /// <summary>
        /// Setting IsDirty also writes 1 or 0 to IsDirtyInt. Assigning IsDirtyInt directly leaves
        /// IsDirty unchanged, so the two can disagree.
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

        /// <summary>
        /// Same mirroring as IsDirty: the setter keeps IsResultInt at 1 or 0, but setting
        /// IsResultInt does not change IsResult.
        /// </summary>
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
        public DateTime? ServerModifiedDateTime { get; set; }
        public DateTime? StewardModifiedDateTime { get; set; }

        public DateTime? ClientModifiedDateTime { get; set; }
        // State
        public bool CheckedIn { get; set; }
        public int CheckedInState { get; set; }
        public int EntryResultStatusID { get; set; }
        public string Comments { get; set; }
    }
}
