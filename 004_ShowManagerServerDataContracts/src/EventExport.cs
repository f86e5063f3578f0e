/*
 * Serializable snapshot of one event for export, covering its identity, type, club and location,
 * the exhibitors with their entries and extras, breed, class and judge lists, and report rows. The
 * constructor creates four lists, but EventEntryReportModelList stays null until assigned.
 * ExportName and DisplayName are rebuilt from other members on every read.
 */
using ShowManager.Server.Data.Contracts.Reports;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class EventExport
  {
    public EventExport()
    {
      Exhibitors = new List<Exhibitor>();
      BreedList = new List<Breed>();
      ClassList = new List<Class>();
      JudgeList = new List<Judge>();
    }

    /// <summary>
    /// Order 200 is the highest, so Language is written last.
    /// </summary>
    [DataMember(Order = 200)]
    public string Language { get; set; }

    [DataMember(Order = 20)]
    public int EventID { get; set; }
    [DataMember(Order = 20)]
    public string EventName { get; set; }
    [DataMember(Order = 25)]
    public string EventShortName { get; set; }
    [DataMember(Order = 30)]
    public DateTime EventDate { get; set; }
    [DataMember(Order = 40)]
    public int EventTypeID { get; set; }
    [DataMember(Order = 45)]
    public EventType EventType { get; set; }
    [DataMember(Order = 47)]
    public int? EventGroupID { get; set; }
    [DataMember(Order = 50)]
    public int ClubID { get; set; }
    [DataMember(Order = 55)]
    public Club Club { get; set; }
    [DataMember(Order = 60)]
    public int LocationID { get; set; }
    [DataMember(Order = 65)]
    public Location Location { get; set; }
    /// <summary>
    /// The getter dereferences EventType, so EventType must be set before this is read or
    /// serialized. The empty private setter throws away incoming values, so readers get the
    /// computed name. For example, EventName "Spring", code "CH" and EventID 42 give "Spring.CH.",
    /// then the dd-MMM-yyyy date, then ".42".
    /// </summary>
    [DataMember(Order = 70)]
    public string ExportName
    {
      get
      {
        return string.Format("{0}.{1}.{2}.{3}", EventName, EventType.EventTypeCode, EventDate.ToString("dd-MMM-yyyy"), EventID);
      }
      private set { }
    }

    [DataMember(Order = 80)]
    public string DisplayName
    {
      get
      {
        return string.Format("{0} ({1}) {2}, ID: {3}", EventName, EventType.EventTypeCode, EventDate.ToString("dd-MMM-yyyy"), EventID);
      }
      private set { }
    }

    [DataMember(Order = 90)]
    public List<Exhibitor> Exhibitors { get; set; }

    [DataMember(Order = 110)]
    public List<Breed> BreedList { get; set; }

    /// <summary>
    /// Shares Order 110 with BreedList, so the alphabetical tie-break writes BreedList first.
    /// </summary>
    [DataMember(Order = 110)]
    public List<Class> ClassList { get; set; }

    [DataMember(Order = 120)]
    public List<Judge> JudgeList { get; set; }

    [DataMember(Order = 130)]
    public List<EventEntryReportModel> EventEntryReportModelList { get; set; }
  }
}
