/*
 * Serializable class definition with age bounds in months, gender flags and a challenge flag,
 * where explicit Order values fix the wire order. Two members stay outside the contract:
 * IncludeInBestGender, which falls back to IncludeInChallenge, and ClassCode.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class Class
  {
    [DataMember(Order = 10)]
    public int ClassID { get; set; }
    [DataMember(Order = 20)]
    public int ClassTypeID { get; set; }
    [DataMember(Order = 30)]
    public string Name { get; set; }

    [DataMember(Order = 40)]
    public string NameForFemale { get; set; }
    [DataMember(Order = 50)]
    public string Description { get; set; }

    [DataMember(Order = 55)]
    public string ShortName { get; set; }

    [DataMember(Order = 60)]
    public int? SequenceOrder { get; set; }

    [DataMember(Order = 70)]
    public int? MinAgeInMonths { get; set; }

    [DataMember(Order = 80)]
    public int? MaxAgeInMonths { get; set; }

    [DataMember(Order = 90)]
    public bool IsMaleClass { get; set; }

    [DataMember(Order = 100)]
    public bool IsFemaleClass { get; set; }

    [DataMember(Order = 110)]
    public bool IncludeInChallenge { get; set; }

    private bool? includeInBestGender;

    /// <summary>
    /// Not a DataMember, so it is not serialized. It reads IncludeInChallenge until it is set: for
    /// example, when it is unset and IncludeInChallenge is true it gives true, and assigning null
    /// brings the fallback back.
    /// </summary>
    public bool? IncludeInBestGender
    {
      get { return includeInBestGender ?? IncludeInChallenge; }
      set { includeInBestGender = value; }
    }

    public string ClassCode { get; set; }
  }
}
