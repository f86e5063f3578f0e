/*
 * Records one registration action by a user at an event location, with its time, two Guids, and
 * modified and created timestamps.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class EventParticipantRegistration
    {

        public int EventParticipantRegistrationID { get; set; }
        public int UserID { get; set; }
        public int EventID { get; set; }
        public int LocationID { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime RegistrationDateTime { get; set; }
        public string RegistrationAction { get; set; }
        public Guid ServerID { get; set; }
        public Guid AttendeeServerID { get; set; }
        public DateTime? ModifiedDateTime { get; set; }
        public DateTime ServerModifiedDateTime { get; set; }
        public DateTime SMCreatedDateTime { get; set; }

    }
}
