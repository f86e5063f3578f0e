/*
 * Serializable event record whose type, club, location and optional event group are carried both
 * as IDs and, apart from the type, as nested objects. It also holds collections of classes, extras
 * and judges, and the constructor seeds only the class and judge lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  /// <summary>
  /// An Event is an Agility Event - a Show, Trial or Match
  /// </summary>
  [DataContract]
  public class Event
  {
    /// <summary>
    /// EventExtras is left null here, so callers must check it. DataContractSerializer also skips
    /// constructors when it deserializes, so any collection missing from the payload stays null.
    /// </summary>
    public Event()
    {
      EventClasses = new List<EventClass>();
      EventJudges = new List<EventJudge>();
    }

    [DataMember]
    public int EventID { get; set; }

    [DataMember]
    public string EventName { get; set; }

    [DataMember]
    public DateTime EventDate { get; set; }

    [DataMember]
    public int EventTypeID { get; set; }

    [DataMember]
    public int ClubID { get; set; }

    [DataMember]
    public int LocationID { get; set; }

    [DataMember]
    public int? EventGroupID { get; set; }  //If this Event is part of an Event Group

    [DataMember]
    public string ShortName { get; set; }

    [DataMember]
    public DateTime? EventEndDate { get; set; }

    [DataMember]
    public virtual Club Club { get; set; }
    [DataMember]
    public virtual EventGroup EventGroup { get; set; }
    [DataMember]
    public virtual Location Location { get; set; }
    [DataMember]
    public virtual ICollection<EventClass> EventClasses { get; set; }
    [DataMember]
    public virtual ICollection<EventExtra> EventExtras { get; set; }
    [DataMember]
    public virtual ICollection<EventJudge> EventJudges { get; set; }
  }  
}
