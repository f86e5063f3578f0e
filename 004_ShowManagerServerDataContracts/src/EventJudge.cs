/*
 * Serializable assignment of a judge to an event for a class type, with optional breed group,
 * breed and class IDs, a ring number and judging dates.
 */
using System;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventJudge
  {
    [DataMember]
    public int EventJudgeID { get; set; }

    [DataMember]
    public int EventID { get; set; }

    [DataMember]
    public int JudgeID { get; set; }

    [DataMember]
    public int ClassTypeID { get; set; }

    /// <summary>
    /// When BreedGroupID, BreedID or ClassID is null, that level is left unset; the nullable dates
    /// can also be absent.
    /// </summary>
    [DataMember]
    public int? BreedGroupID { get; set; }

    [DataMember]
    public int? BreedID { get; set; }

    [DataMember]
    public string RingNumber { get; set; }

    [DataMember]
    public DateTime? BreedDate { get; set; }

    [DataMember]
    public DateTime? GroupSpecialsDate { get; set; }

    [DataMember]
    public DateTime? GeneralSpecialsDate { get; set; }

    [DataMember]
    public string GroupDescription { get; set; }

    [DataMember]
    public int? ClassID { get; set; }

    [DataMember]
    public Judge Judge { get; set; }
  }
}
