/*
 * Serializable group of events spanning a start and end date; an Event joins one through its
 * nullable EventGroupID.
 */
using System;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventGroup
  {
    [DataMember]
    public int EventGroupID { get; set; }

    [DataMember]
    public string EventGroupName { get; set; }

    [DataMember]
    public DateTime StartDate { get; set; }

    [DataMember]
    public DateTime EndDate { get; set; }
  }
} 
