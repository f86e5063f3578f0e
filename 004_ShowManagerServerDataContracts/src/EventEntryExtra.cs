/*
 * Serializable record of an extra an exhibitor ordered, tied to an order and an EventExtra, with
 * units, cost, discount, receipt and source details.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventEntryExtra
  {
    [DataMember]
    public int UserID { get; set; }
    [DataMember]
    public int EnvelopeNumber { get; set; }
    [DataMember]
    public int EventEntryExtraID { get; set; }
    [DataMember]
    public int EventOrderID { get; set; }
    [DataMember]
    public int EventExtraID { get; set; }
    [DataMember]
    public int Units { get; set; }
    [DataMember]
    public string EntrySourceCode { get; set; }
    [DataMember]
    public string ReceiptNumber { get; set; }
    [DataMember]
    public decimal? UnitCost { get; set; }
    [DataMember]
    public decimal DiscountAmount { get; set; }
    /// <summary>
    /// The only member with an Order, so it serializes after all the others, which go
    /// alphabetically.
    /// </summary>
    [DataMember(Order = 50)]
    public string Description { get; set; }
  }
}
