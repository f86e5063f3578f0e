/*
 * Reports whether an event's results are locked and when, keyed by event ID and PIN.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class EventStatusMessage
    {
        public int EventID { get; set; }
        public string EventPIN { get; set; }
        public bool ResultsLocked { get; set; }
        public DateTime? ResultsLockedDateTime { get; set; }
        
    }
}
