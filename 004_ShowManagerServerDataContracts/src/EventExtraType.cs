/*
 * Serializable catalogue entry for a kind of event extra, with a flag marking system extras, which
 * EventExtra references by EventExtraTypeID.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventExtraType
  {
    [DataMember(Order = 10)]
    public int EventExtraTypeID { get; set; }
    [DataMember(Order = 20)]
    public string Name { get; set; }
    [DataMember(Order = 30)]
    public string Description { get; set; }
    [DataMember(Order = 40)]
    public bool IsSystemExtra { get; set; }
  }
}
