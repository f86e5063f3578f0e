/*
 * Carries an event's judge assignments together with its event ID and PIN.
 */
using System.Collections.Generic;

namespace ShowManager.Blazor.Contracts
{
    public class EventJudgeMessage
    {
       public int EventID { get; set; }
        public string EventPIN { get; set; }
       public List<EventJudge> EventJudgeList { get; set; }
    }
}
