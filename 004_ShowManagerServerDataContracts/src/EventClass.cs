/*
 * Serializable link between an Event and a Class, carrying the entry cost and flags for enabled,
 * discountable and no-cost.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventClass
  {
    [DataMember(Order = 10)]
    public int EventClassID { get; set; }
    [DataMember(Order = 20)]
    public int EventID { get; set; }
    [DataMember(Order = 30)]
    public int ClassID { get; set; }
    [DataMember(Order = 40)]
    public decimal EntryCost { get; set; }
    [DataMember(Order = 50)]
    public bool IsEnabled { get; set; }
    [DataMember(Order = 60)]
    public bool CanDiscount { get; set; }
    [DataMember(Order = 70)]
    public bool IsNoCost { get; set; }
    /// <summary>
    /// Has no DataMember attribute, so it is never serialized and reads false after
    /// deserialization.
    /// </summary>
    public bool ExcludeFromSpecials { get; set; }
  }
}
