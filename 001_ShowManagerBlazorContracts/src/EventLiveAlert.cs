/*
 * An alert text for an event, with the event PIN, a creation time and a string alert ID.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class EventLiveAlert
    {
       public int EventID { get; set; }
        public string EventPin { get; set; }
       public string Alert { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public string EventAlertID { get; set; }
    }
}
