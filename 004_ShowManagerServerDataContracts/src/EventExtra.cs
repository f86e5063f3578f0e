/*
 * Serializable definition of a required or optional extra offered at an event, with its type,
 * custom name, units and unit cost.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventExtra
  {
    [DataMember(Order = 5)]
    public int EventID { get; set; }
    [DataMember(Order = 10)]
    public int EventExtraID { get; set; }
    [DataMember(Order = 6)]
    public int EventExtraTypeID { get; set; }
    [DataMember(Order = 20)]
    public string EventExtraTypeCustomName { get; set; }
    /// <summary>
    /// Order 35 puts Units after UnitCost on the wire, despite the declaration order.
    /// </summary>
    [DataMember(Order = 35)]
    public decimal Units { get; set; }    //Default = 1
    [DataMember(Order = 30)]
    public decimal UnitCost { get; set; }
    [DataMember(Order = 40)]
    public bool Required { get; set; }
    [DataMember(Order = 40)]
    public int EventExtraOrderUnitTypeID { get; set; }
  }
}
