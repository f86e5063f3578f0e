/*
 * Lets the user pick a Best of Breed exhibit and an optional challenge exhibit, set their points
 * and certificate types, then either preview the two certificates or send each to its own printer.
 * The setters for exhibit number, selected entry and points call each other. Typing a BOB number
 * finds the entry, selecting an entry writes its number and points back, and points are written
 * onto the entry itself. Choosing a BOB number resets the challenge number to 0, which
 * CanExecuteViewModelCommand reads as "BOB only". Both print commands build the reports on the
 * calling thread, save the export file on a worker task, and then print or show the reports on the
 * UI thread.
 */
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data;
using ShowManager.Client.Model;
using ShowManager.Client.Model.Reports;
using ShowManager.Client.Properties;
using ShowManager.Client.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
namespace ShowManager.Client.ViewModel
{
    public class PrintChallengeReportDualPrinterViewModel : SMViewModelBase
    {
        /// <summary>
        /// Cached, sorted copy of the event's entry list, built on first read of EntryExportList
        /// and dropped by OnLoad so the next read rebuilds it.
        /// </summary>
        private List<EntryExport> _entryExportList;
        private ChallengeTypes _challengeTypes;
        private ChallengeTypes _BOBTypes;
        private ChallengeType _selectedChallengeType;
        private ChallengeType _selectedBOBType;
        private EntryExport _selectedBOBEntry;
        private EntryExport _selectedChallengeEntry;
        private bool _hasBOBExhibit;
        private bool _hasChallengeExhibit;
        private int? _bobExhibitNumber;
        /// <summary>
        /// Null means nothing entered, which blocks both print commands. 0 means no challenge
        /// exhibit, so only the BOB certificate is produced.
        /// </summary>
        private int? _challengeExhibitNumber;
        private int? _bobPoints;
        private int? _challengePoints;

        public PrintChallengeReportDualPrinterViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {

        }

        /// <summary>
        /// Clears the BOB selection and the cached entry list so that reopening the view reads the
        /// current event data. The challenge number, challenge entry and challenge points are left
        /// as they were.
        /// </summary>
        public override void OnLoad()
        {
            SelectedBOBEntry = null;

            _entryExportList = null;
            BOBExhibitNumber = null;
           
        }

        /// <summary>
        /// The printers of the BOB and the challenge certificate.
        /// </summary>
        protected virtual string BOBPrinterName => Settings.Default.BOBPrinterName;

        protected virtual string ChallengePrinterName => Settings.Default.ChallengePrinterName;

        /// <summary>
        /// Read through to the domain model on every access, so a replaced EventExportData is seen
        /// at once, while EntryExportList keeps its cached copy.
        /// </summary>
        public EventExport EventExport
        {
            get { return LocalDomainModel.EventExportData; }
        }

        public int? BOBPoints
        {
            get { return _bobPoints; }
            set
            {
                // The value is stored and copied onto the entry before the range check, so an
                // out-of-range value still stays in place; CanExecuteViewModelCommand repeats the
                // 6 to 25 check for that reason. Null writes 0 to BreedPoints.
                _bobPoints = value;
                if (SelectedBOBEntry != null)
                    SelectedBOBEntry.BreedPoints = _bobPoints.GetValueOrDefault();
                RaisePropertyChanged(() => BOBPoints);

                if (_bobPoints.HasValue)
                {
                    // The exception is thrown only after the change notification has been raised.
                    // A value of 5 or 26 is therefore visible to bindings and then rejected.
                    if (_bobPoints.Value < 6 || _bobPoints.Value > 25)
                        throw new Exception("Points must be between 6 and 25"); 
                }
            }
        }

        public int? ChallengePoints
        {
            get { return _challengePoints; }
            set
            {
                // Same pattern as BOBPoints, but the value goes to GenderPoints on the challenge
                // entry.
                _challengePoints = value;
                if (SelectedChallengeEntry != null)
                    SelectedChallengeEntry.GenderPoints = _challengePoints.GetValueOrDefault();
                RaisePropertyChanged(() => ChallengePoints);

                if (_challengePoints.HasValue)
                {
                    if (ChallengePoints.Value < 6 || ChallengePoints.Value > 25)
                        throw new Exception("Points must be between 6 and 25");
                }
            }
        }

        
        public int? BOBExhibitNumber
        {
            get { return _bobExhibitNumber; }
            set
            {
                _bobExhibitNumber = value;

                // Trace for typing 12 where exhibit 12 exists: the match is assigned to
                // SelectedBOBEntry. Its setter sets BOBExhibitNumber to 12 again, and the guard
                // below now sees the same number and does not reassign, which ends the recursion.
                // If no exhibit has that number, match is null and HasBOBExhibit becomes false.
                if (_bobExhibitNumber.HasValue)
                {
                    var match = EntryExportList.Where(x => x.ExhibitNumber == _bobExhibitNumber.Value).FirstOrDefault();
                    if (SelectedBOBEntry == null || SelectedBOBEntry.ExhibitNumber != _bobExhibitNumber)
                        SelectedBOBEntry = match;

                    // Resetting to 0 clears any challenge selection, unless an entry numbered 0
                    // exists, and puts the command state into "BOB only" until a challenge number
                    // is entered again.
                    ChallengeExhibitNumber = 0;
                    
                }
                else
                {
                    SelectedBOBEntry = null;
                }

                RaisePropertyChanged(() => BOBExhibitNumber);
                // Lets the print buttons re-run CanExecuteViewModelCommand with the new selection.
                ViewModelCommand.RaiseCanExecuteChanged();

                // Like the points check, this runs after the state and notifications have been
                // updated.
                if(_bobExhibitNumber.HasValue)
                    if (_challengeExhibitNumber == BOBExhibitNumber)
                        throw new Exception("Challenge and BOB must be different");
            }
        }

        public int? ChallengeExhibitNumber
        {
            get { return _challengeExhibitNumber; }
            set
            {
                _challengeExhibitNumber = value;
                if (_challengeExhibitNumber.HasValue)
                {
                    // FirstOrDefault gives null for an unknown number, so SelectedChallengeEntry
                    // becomes null and HasChallengeExhibit false. This is also what happens for
                    // the 0 set by the BOB setter.
                    var challengeMatch = EntryExportList.Where(x => x.ExhibitNumber == _challengeExhibitNumber.Value).FirstOrDefault();

                    // The same recursion guard as the BOB setter: SelectedChallengeEntry writes
                    // the number back here, and the equal number stops a second assignment.
                    if (SelectedChallengeEntry == null || SelectedChallengeEntry.ExhibitNumber != _challengeExhibitNumber)
                        SelectedChallengeEntry = challengeMatch;
                }
                else
                {
                    SelectedChallengeEntry = null;
                }

                RaisePropertyChanged(() => ChallengeExhibitNumber);
                ViewModelCommand.RaiseCanExecuteChanged();

                // Entering the BOB's number as the challenge is stored and then rejected here.
                // CanExecuteViewModelCommand also returns false for equal numbers.
                if (_challengeExhibitNumber.HasValue)
                    if (_challengeExhibitNumber == BOBExhibitNumber)
                        throw new Exception("Challenge and BOB must be different");
            }
        }

        public bool HasBOBExhibit
        {
            get { return _hasBOBExhibit; }
            set
            {
                _hasBOBExhibit = value;
                RaisePropertyChanged(() => HasBOBExhibit);
            }
        }

        public bool HasChallengeExhibit
        {
            get { return _hasChallengeExhibit; }
            set
            {
                _hasChallengeExhibit = value;
                RaisePropertyChanged(() => HasChallengeExhibit);
            }
        }

        
        public EntryExport SelectedBOBEntry
        {
            get { return _selectedBOBEntry; }
            set
            {
                // The field is assigned before BOBExhibitNumber is set below, so the guard in that
                // setter sees this entry and does not assign it again.
                _selectedBOBEntry = value;
                HasBOBExhibit = _selectedBOBEntry != null;
                if (_selectedBOBEntry != null)
                {
                    // An entry with zero Points is given 6 BreedPoints, the lowest value the range
                    // checks accept, before Points is read into BOBPoints.
                    if (_selectedBOBEntry.Points == 0)
                    {
                        _selectedBOBEntry.BreedPoints = 6;
                    }
                    // The number is written first so that BOBPoints, set next, copies its value
                    // onto this entry, which is already the selected one.
                    BOBExhibitNumber = _selectedBOBEntry.ExhibitNumber;
                    
                    BOBPoints = _selectedBOBEntry.Points;
                }
                ViewModelCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(() => SelectedBOBEntry);
            }
        }

        public EntryExport SelectedChallengeEntry
        {
            get { return _selectedChallengeEntry; }
            set
            {
                _selectedChallengeEntry = value;
                // Mirrors SelectedBOBEntry. Points are kept in GenderPoints and flow through
                // ChallengeExhibitNumber and ChallengePoints.
                HasChallengeExhibit = _selectedChallengeEntry != null;
                if (_selectedChallengeEntry != null)
                {
                    if (_selectedChallengeEntry.Points == 0)
                    {
                        _selectedChallengeEntry.GenderPoints = 6;
                    }
                    ChallengeExhibitNumber = _selectedChallengeEntry.ExhibitNumber;
                    ChallengePoints = _selectedChallengeEntry.Points;
                }
                ViewModelCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(() => SelectedChallengeEntry);
            }
        }

        public ChallengeType SelectedChallengeType
        {
            get { return _selectedChallengeType; }
            set
            {
                _selectedChallengeType = value;
                // The choice is saved to user settings straight away. ChallengeTypeList passes
                // that saved code to ChallengeTypes the next time it builds the list.
                _selectedChallengeType.IsSelected = true;
                Settings.Default.DefaultChallengeType = _selectedChallengeType.TypeCode;
                Settings.Default.Save();
                RaisePropertyChanged(() => SelectedChallengeType);
            }
        }

        public ChallengeType SelectedBOBType
        {
            get { return _selectedBOBType; }
            set
            {
                _selectedBOBType = value;
                // Same as SelectedChallengeType, but it uses the DefaultBOBType setting.
                _selectedBOBType.IsSelected = true;
                Settings.Default.DefaultBOBType = _selectedBOBType.TypeCode;
                Settings.Default.Save();
                RaisePropertyChanged(() => SelectedBOBType);
            }
        }

        public ChallengeTypes ChallengeTypeList
        {
            get
            {
                // Built once; the entry marked IsSelected by the constructor becomes the
                // selection, which also writes it back to settings.
                if (_challengeTypes == null)
                {
                    _challengeTypes = new ChallengeTypes(Settings.Default.DefaultChallengeType);
                    SelectedChallengeType = _challengeTypes.Where(x => x.IsSelected).FirstOrDefault();
                }

                return _challengeTypes;
            }
        }

        public ChallengeTypes BOBTypeList
        {
            get
            {
                if (_BOBTypes == null)
                {
                    _BOBTypes = new ChallengeTypes(Settings.Default.DefaultBOBType);
                    SelectedBOBType = _BOBTypes.Where(x => x.IsSelected).FirstOrDefault();
                }

                return _BOBTypes;
            }
        }


        public List<EntryExport> EntryExportList
        {
            get
            {
                // Null entries are dropped and the rest are ordered by registered name. The list
                // holds the same EntryExport objects as the event data, so points and flags set
                // through selections land in the data that is saved.
                if (_entryExportList == null)
                    _entryExportList = EventExport.EntryList.Where(x => x != null).OrderBy(x => x.Dog.RegisteredName).ToList();

                return _entryExportList;
            }
        }

        public override void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                case "Back":
                    SendChangeViewModelCommand("EventReportsViewModel");
                    break;
                // Sends the certificates straight to the configured BOB and challenge printers.
                // Titles here depend on placing and section, unlike the "Print" preview below.
                case "PrintToPrinter":
                    ShowBusyText("Preparing Report Data...");
                    // Points and the printed flag are set before the save in the task, so the
                    // written file records them. CanExecuteViewModelCommand has already made sure
                    // BOBPoints is not null.
                    SelectedBOBEntry.BreedPoints = BOBPoints.Value;
                    SelectedBOBEntry.ChallengePrinted = true;
                    var printerBobEntry = LocalDomainModel.EventExportData.EntryList.Where(x => x.EventEntryID == SelectedBOBEntry.EventEntryID).FirstOrDefault();

                    string bobTitle = "BOB";
                    // Title rule: first in breed gives "BOB", any other place gives "CH". For the
                    // neuter section they become "BNOB" and "NCH". Example: a neuter entry placed
                    // 2 prints "NCH".
                    if (printerBobEntry.BreedPlaceNumber != 1)
                        bobTitle = "CH";
                    if (printerBobEntry.BreedSectionID == Constants.BreedSections.Neuter)
                    {
                        bobTitle = "BNOB";
                        if (printerBobEntry.BreedPlaceNumber != 1)
                            bobTitle = "NCH";
                    }
                    var printerBobModel = LocalDomainModel.GetChallengeCertificateReportModel(printerBobEntry, bobTitle);

                    // The report name is the show's export name plus the exhibit number and a
                    // suffix. For exhibit 12 it ends in "_12_BOB".
                    ChallengeReport printerBobReport = new ChallengeReport(printerBobModel, SelectedBOBType.TypeCode, "", EventExport.Show.ExportName + string.Format("_{0}_BOB", SelectedBOBEntry.ExhibitNumber),LocalDomainModel.GetDocumentProfileList());

                    ChallengeReport printerChallengeReport = null;
                    // False when the challenge number is 0 or unknown, so only the BOB report is
                    // produced.
                    if (HasChallengeExhibit)
                    {
                        // The same title rule is applied to the challenge entry, so a first-placed
                        // challenge entry is also titled "BOB" or "BNOB".
                        var challengeEntry = LocalDomainModel.EventExportData.EntryList.Where(x => x.EventEntryID == SelectedChallengeEntry.EventEntryID).FirstOrDefault();
                        SelectedChallengeEntry.GenderPoints = ChallengePoints.Value;
                        SelectedChallengeEntry.ChallengePrinted = true;
                        string challengeTitle = "BOB";
                        if (challengeEntry.BreedPlaceNumber != 1)
                            challengeTitle = "CH";
                        if (challengeEntry.BreedSectionID == Constants.BreedSections.Neuter)
                        {
                            challengeTitle = "BNOB";
                            if (challengeEntry.BreedPlaceNumber != 1)
                                challengeTitle = "NCH";
                        }

                        var challengeModel = LocalDomainModel.GetChallengeCertificateReportModel(challengeEntry, challengeTitle);
                        printerChallengeReport = new ChallengeReport(challengeModel, SelectedChallengeType.TypeCode, "", EventExport.Show.ExportName + string.Format("_{0}_Challenge", SelectedChallengeEntry.ExhibitNumber),LocalDomainModel.GetDocumentProfileList());
                    }
                    // The file is saved off the UI thread. The printing is then marshalled back to
                    // the UI thread, because the reports are built and shown there. A failed save
                    // is shown to the user and nothing prints.
                    Task.Factory.StartNew(() => {

                        if (!SaveShowManagerExportFile())
                            return;
                        ExecuteOnUIThread(() => {
                            try
                            {
                                // The BOB report goes to BOBPrinterName and the challenge report
                                // to ChallengePrinterName. If the first print throws, the second
                                // is not attempted.
                                printerBobReport.PrintReport(BOBPrinterName);
                                if (printerChallengeReport != null)
                                    printerChallengeReport.PrintReport(ChallengePrinterName);
                            }
                            catch (Exception ex)
                            {
                                // The error is shown to the user; it is not rethrown, as nothing
                                // above this callback would catch it.
                                ShowMessageBox(ex.Message.ToString(), "Error Printing", null, icon: MessageBoxImage.Asterisk);
                            }
                            
                        });
                        // Runs on the worker task after the UI callback has been handed off. On a
                        // failed save this point is never reached, and SaveShowManagerExportFile
                        // hides the busy text itself.
                        HideBusyText();
                    });

                    break;
                // Preview path: the same save and marking as "PrintToPrinter", but the titles are
                // always "BOB" and "CH" whatever the placing or section, and each report is shown
                // in a dialog instead of being printed.
                case "Print":
                    ShowBusyText("Preparing Report Data...");
                    SelectedBOBEntry.BreedPoints = BOBPoints.Value;
                    SelectedBOBEntry.ChallengePrinted = true;
                    var bobEntry = LocalDomainModel.EventExportData.EntryList.Where(x => x.EventEntryID == SelectedBOBEntry.EventEntryID).FirstOrDefault();
                    var bobModel = LocalDomainModel.GetChallengeCertificateReportModel(bobEntry, "BOB");
                    ChallengeReport bobReport = new ChallengeReport(bobModel, SelectedBOBType.TypeCode, "", EventExport.Show.ExportName + string.Format("_{0}_BOB", SelectedBOBEntry.ExhibitNumber),LocalDomainModel.GetDocumentProfileList());

                    ChallengeReport challengeReport = null;
                    if (HasChallengeExhibit)
                    {
                        var challengeEntry = LocalDomainModel.EventExportData.EntryList.Where(x => x.EventEntryID == SelectedChallengeEntry.EventEntryID).FirstOrDefault();
                        SelectedChallengeEntry.GenderPoints = ChallengePoints.Value;
                        SelectedChallengeEntry.ChallengePrinted = true;
                        var challengeModel = LocalDomainModel.GetChallengeCertificateReportModel(challengeEntry, "CH");
                        challengeReport = new ChallengeReport(challengeModel, SelectedChallengeType.TypeCode, "", EventExport.Show.ExportName + string.Format("_{0}_Challenge", SelectedChallengeEntry.ExhibitNumber),LocalDomainModel.GetDocumentProfileList());
                    }
                    Task.Factory.StartNew(() => {

                        if (!SaveShowManagerExportFile())
                            return;
                        ExecuteOnUIThread(() => {
                            try
                            {
                                // The challenge dialog is shown only after the BOB dialog call
                                // returns.
                                bobReport.ShowDialog();
                                if (challengeReport != null)
                                    challengeReport.ShowDialog();
                            }
                            catch (Exception ex)
                            {
                                ShowMessageBox(ex.Message.ToString(), "Error Printing", null, icon: MessageBoxImage.Asterisk);
                            }
                        });
                        HideBusyText();
                    });

                    break;
                default:
                    base.ExecuteViewModelCommand(parameter);
                    break;
            }

        }

        public override bool CanExecuteViewModelCommand(string parameter)
        {
            // Worked cases with BOB 12 entered and 8 points: challenge 0 allows printing;
            // challenge 12 blocks it; challenge 15 with 30 points blocks it; challenge 15 with 10
            // points, entered, falls through to the base check.
            if (parameter == "Print" || parameter == "PrintToPrinter")
            {
                
                // A BOB entry that is not IsEntered blocks printing even with valid points.
                // HasBOBExhibit is checked before SelectedBOBEntry is dereferenced, and || stops
                // at the first true test.
                if (BOBPoints == null
                    || BOBPoints > 25 || BOBPoints < 6
                    || HasBOBExhibit == false
                    || SelectedBOBEntry.IsEntered == false)
                    return false;
                if (ChallengeExhibitNumber == null)
                    return false;
                // Returns true directly, so the base class check is not consulted for a BOB-only
                // print.
                if (ChallengeExhibitNumber == 0)
                    return true;
                if (ChallengeExhibitNumber == BOBExhibitNumber)
                    return false;
                // Reached only for a nonzero challenge number that differs from the BOB number.
                // The challenge entry must exist, be entered and carry 6 to 25 points.
                if (ChallengePoints == null
                    || ChallengePoints > 25 || ChallengePoints < 6
                    || HasChallengeExhibit == false
                    || SelectedChallengeEntry.IsEntered == false)
                    return false;
            }
            return base.CanExecuteViewModelCommand(parameter);
         
        }

        /// <summary>
        /// A failed save is shown to the user, the busy text is hidden and false is returned, so
        /// nothing prints.
        /// </summary>
        private bool SaveShowManagerExportFile()
        {
            try
            {
                // Writes the event export data that now includes the points and printed flags set
                // by the command.
                LocalDomainModel.SaveEventExportDataToFile(false);
                return true;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message.ToString(), "Error Printing", null, icon: MessageBoxImage.Asterisk);
                HideBusyText();
                return false;
            }
        }


        public override string DisplayName
        {
            get { return "Print Challenge - Dual Printer"; }
        }

        public override string ViewModelName
        {
            // Matches the class name, the same kind of name string that "Back" passes to
            // SendChangeViewModelCommand.
            get { return "PrintChallengeReportDualPrinterViewModel"; }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.page.multiple.png"; }
        }

    }
}
