using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  /// <summary>
  /// Class Types are used to group Classes together allowing the Event class to be dynamic
  /// </summary>
  [DataContract]
  public class ClassType
  {
    /// <summary>
    /// Key that Class.ClassTypeID and EventJudge.ClassTypeID point to.
    /// </summary>
    [DataMember]
    public int ClassTypeID { get; set; }

    [DataMember]
    public string Name { get; set; }

    /// <summary>
    /// Ties this class type to one EventType.
    /// </summary>
    [DataMember]
    public int EventTypeID { get; set; }
  }
}
