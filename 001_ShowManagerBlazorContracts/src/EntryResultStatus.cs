/*
 * Named entry result status with a points flag and sequence order. Its identity is
 * EntryResultStatusID alone.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class EntryResultStatus: IEquatable<EntryResultStatus>
    {
        public int EntryResultStatusID { get; set; }
        public string Name { get; set; }
        public bool IncludeInPoints { get; set; }
        public int SequenceOrder { get; set; }
        /// <summary>
        /// Compares IDs only, so Name, IncludeInPoints and SequenceOrder play no part. GetHashCode
        /// matches this, keeping dictionary and set lookups consistent.
        /// </summary>
        public bool Equals(EntryResultStatus other)
        {
            if (other == null) return false;
            return (other.EntryResultStatusID.Equals(this.EntryResultStatusID));
        }

        /// <summary>
        /// A null argument, or one that is not an EntryResultStatus, returns false.
        /// </summary>
        public override bool Equals(Object o)
        {
            if (o == null) return false;
            EntryResultStatus p = o as EntryResultStatus;
            if (p == null) return false;
            else return (p.EntryResultStatusID == this.EntryResultStatusID);
        }
        public override int GetHashCode()
        {
            return EntryResultStatusID.GetHashCode();
        }
    }
}
