/*
 * A person registered to an event: contact and address details, a vehicle registration, a
 * system-entry flag, a server Guid and three timestamps.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class EventParticipant
    {

        public int EventParticipantID { get; set; }
        public int UserID { get; set; }
        public int EventID { get; set; }
        public string Address { get; set; }
        public string Suburb { get; set; }
        public string State { get; set; }
        public string PostCode { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string CarRego { get; set; }
        public bool IsSystemEntry { get; set; } 
        public Guid ServerID { get; set; }
        /// <summary>
        /// ModifiedDateTime is nullable, but ServerModifiedDateTime and SMCreatedDateTime are not,
        /// so those two read as DateTime.MinValue when never set.
        /// </summary>
        public DateTime? ModifiedDateTime { get; set; }
        public DateTime ServerModifiedDateTime { get; set; }

        public DateTime SMCreatedDateTime { get; set; }

    }
}
