/*
 * Holds per-breed result data and a group record whose equality depends on its group ID alone, and
 * registers a "Show Reports" menu entry that names its view model and icon. Each breed object can
 * point to a group record alongside its own group fields.
 */
using ShowManager.Client.Model;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Telerik.ReportViewer.Wpf;
using System.ComponentModel;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ShowManager.Client.ViewModel
{
  public class PrintBreedHelper : NotifyValidatePropertyBaseClass
  {
    #region Properties
    public int BreedID { get; set; }
    public string BreedName { get; set; }

    public EntryResult BOB { get; set; }
    public EntryResult Challenge { get; set; }
    public EntryResult NeuterBOB { get; set; }
    public EntryResult NeuterChallenge { get; set; }
    /// <summary>
    /// Both lists start empty rather than null, so results can be added straight away without a
    /// null check.
    /// </summary>
    public List<EntryResult> CacibList { get; set; } = new List<EntryResult>();
    public List<EntryResult> ResCacibList { get; set; } = new List<EntryResult>();
    public EntryResult A20Dog { get; set; }
    public EntryResult A20Bitch { get; set; }
    public int GroupSequenceOrder { get; set; }
    public int BreedSequenceOrder { get; set; }
    public int GroupID { get; set; }
    public string GroupName { get; set; }
    /// <summary>
    /// This is a separate object from the GroupID and GroupName fields above; nothing here keeps
    /// the two in step.
    /// </summary>
    public GroupHelper GroupHelper { get; set; }
    #endregion
  }

  public class GroupHelper
  {
    public string GroupName { get; set; }
    public int GroupID { get; set; }
    /// <summary>
    /// All three completion flags start false for every new group record.
    /// </summary>
    public bool IsGroupComplete { get; set; } = false;
    public bool IsClassInGroupComplete { get; set; } = false;
    public bool IsNeuterGroupComplete { get; set; } = false;

    /// <summary>
    /// Only GroupID is compared, so records that differ in name or completion flags still count as
    /// equal; a null or non-GroupHelper argument yields false.
    /// </summary>
    public override bool Equals(object obj)
      {
        var item = obj as GroupHelper;

        return item != null && this.GroupID.Equals(item.GroupID);
    }
  }

  /// <summary>
  /// Show Event Reports menu model
  /// </summary>
  public class ShowEventReportsMenuModel : MainMenuModelBase
  {
    /// <summary>
    /// Show Event Reports View label text
    /// </summary>
    public override string DisplayName { get { return "Show Reports"; } }

    /// <summary>
    /// View model name - used to instantiate view model
    /// </summary>
    public override string ViewModelName { get { return "ShowEventReportsViewModel"; } }

    /// <summary>
    /// Show Event Reports View icon
    /// </summary>
    public override object ButtonIconURI { get { return "/UI/ButtonImages/appbar.page.multiple.png"; } }
  }
}
