/*
 * Serializable club record holding contact, postal and address details, the club type, a
 * modification timestamp, and both a LocationID string and a nested Location object. Explicit
 * Order values fix the wire order, and the gaps between them leave room to insert new members.
 */
using System;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class Club
  {
    [DataMember(Order = 00)]
    public int ClubID { get; set; }

    [DataMember(Order = 02)]
    public string ClubName { get; set; }

    [DataMember(Order = 10)]
    public int? Zone { get; set; }

    [DataMember(Order = 20)]
    public string Contact { get; set; }

    /// <summary>
    /// Held as a string, unlike Event.LocationID, which is an int, and nothing here keeps it in
    /// step with Location.
    /// </summary>
    [DataMember(Order = 30)]
    public string LocationID { get; set; }

    [DataMember(Order = 35)]
    public Location Location { get; set; }

    [DataMember(Order = 50)]
    public string ClubState { get; set; }

    [DataMember(Order = 60)]
    public string PostalName { get; set; }

    [DataMember(Order = 70)]
    public string PostalName1 { get; set; }

    [DataMember(Order = 80)]
    public string Address { get; set; }

    [DataMember(Order = 90)]
    public string Suburb { get; set; }

    [DataMember(Order = 100)]
    public string State { get; set; }

    [DataMember(Order = 110)]
    public string PostCode { get; set; }

    [DataMember(Order = 120)]
    public string Phone { get; set; }

    [DataMember(Order = 130)]
    public string Mobile { get; set; }

    [DataMember(Order = 140)]
    public string Fax { get; set; }

    [DataMember(Order = 150)]
    public string Website { get; set; }

    [DataMember(Order = 160)]
    public string EmailAddress { get; set; }

    [DataMember(Order = 180)]
    public int ClubTypeID { get; set; }

    [DataMember(Order = 190)]
    public string ClubTypeName { get; set; }
    
    /// <summary>
    /// Non-nullable, so an unset value is serialized as DateTime.MinValue.
    /// </summary>
    [DataMember(Order = 200)]
    public DateTime ModifiedDateTime { get; set; }
  }
}
