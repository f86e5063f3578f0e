/*
 * Serializable exhibitor for an export, holding name, email and envelope number, plus the
 * exhibitor's entries and ordered extras.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class Exhibitor
  {
    /// <summary>
    /// Both lists start empty so callers can add to them without null checks, but deserialization
    /// skips this constructor.
    /// </summary>
    public Exhibitor()
    {
      EventEntryList = new List<EventEntry>();
      EventEntryExtraList = new List<EventEntryExtra>();
    }

    [DataMember(Order = 5)]
    public int EnvelopeNumber { get; set; }

    [DataMember(Order = 10)]
    public int ExhibitorID { get; set; }

    [DataMember(Order = 20)]
    public string ExhibitorName { get; set; }

    [DataMember(Order = 22)]
    public string FirstName { get; set; }

    [DataMember(Order = 23)]
    public string LastName { get; set; }

    [DataMember(Order = 30)]
    public string Email { get; set; }

    [DataMember(Order = 80)]
    public List<EventEntry> EventEntryList { get; set; }

    [DataMember(Order = 100)]
    public List<EventEntryExtra> EventEntryExtraList { get; set; }
  }
}
