/*
 * Serializable event type whose EventTypeCode feeds the ExportName and DisplayName strings of
 * EventExport.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventType
  {
    [DataMember]
    public int EventTypeID { get; set; }

    [DataMember]
    public string EventTypeName { get; set; }

    [DataMember]
    public string EventTypeCode { get; set; }
  }
}
