/*
 * Keeps the editable results for one catalogue entry: its exclusion status, class and special
 * placings, award placings, points, printed flags and the statuses of group and show awards. The
 * status-object setters copy each chosen object's ID into a stored field, and Fill does the
 * reverse lookup once those IDs are loaded. Changing an award status re-announces AwardWithdrawn
 * and broadcasts a save request through the default messenger, while setting Qualification
 * broadcasts a class-place change. The linked CatalogueEntryViewModel supplies the exclusion
 * status list, gender and eligibility. It must be set before Exclude is assigned;
 * QualificationEnabled and Qualification treat a missing link as disabled or as no message.
 */
using System;
using System.Linq;
using ShowManager.Catalogue.Data.Contracts;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Common;
using ShowManager.Client.Messages;
using ClassResultStatus = ShowManager.Catalogue.Data.Contracts.ClassResultStatus;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class CatalogueEntryResultViewModel : NotifyPropertyBaseClass
    {
        public int UserID { get; set; }
        public int EventID { get; set; }
        public int EventEntryID { get; set; }
        public int ExhibitNumber { get; set; }
        public bool IsEntered { get; set; }
        private int _entryResultStatusID;
        private EntryResultStatus _entryResultStatus;
        /// <summary>
        /// The EntryResultStatus setter writes this field directly instead of going through
        /// Exclude. Going through Exclude would loop, because the Exclude setter always assigns
        /// EntryResultStatus again. After a non-null status, the field is true when that status's
        /// ID is above zero.
        /// </summary>
        private bool _exclude;
        private Visibility _placeVisiblility;
        private int _classPlaceNumber;
        private int _specialClassPlaceNumber;
        private string _classPlaceName;
        private string _specialClassPlaceName;
        private int _breedPlaceNumber;
        private int _genderPlaceNumber;
        private bool _classInBreed;
        private int _groupPlaceNumber;
        private bool _classInGroup;
        private int _showPlaceNumber;
        private bool _classInShow;

        private bool _challengePrinted;
        private bool _isCacib;

        private int _genderPoints;
        private int _breedPoints;
        private int _groupPoints;
        private int _showPoints;

        private bool _overallPuppyWinner;
        private bool _overallGroupPuppyWinner;
        private bool _overallShowPuppyWinner;



        /// <summary>
        /// Back-link to the catalogue entry. Its EntryResultStatusList, Gender and
        /// EligibleForQualification are read by Exclude, Qualification and QualificationEnabled.
        /// </summary>
        public CatalogueEntryViewModel CatalogueEntryViewModel { get; set; }

        #region Status
        public int EntryResultStatusID
        {
            get { return _entryResultStatusID; }
            set { this.SetPropertyField(() => this.EntryResultStatusID, ref _entryResultStatusID, value, true); }
        }

        /// <summary>
        /// Copies the status ID and derives exclusion from it. Any ID above zero marks the entry
        /// excluded, hides the place controls and clears a set class place. A null status keeps the
        /// previous ID and exclusion state, but still raises the three notices at the end.
        /// </summary>
        public EntryResultStatus EntryResultStatus
        {
            get { return _entryResultStatus; }
            set
            {
                _entryResultStatus = value;
                if (value != null)
                {
                    EntryResultStatusID = value.EntryResultStatusID;

                    // An ID of zero or below means not excluded. For example, an ID of 2 excludes
                    // the entry and turns class place 1 into 0.
                    if (this.EntryResultStatusID > 0)
                    {
                        _exclude = true;
                        PlaceVisibility = Visibility.Hidden;
                        // Clearing goes through the ClassPlaceNumber setter, so the place name and
                        // QualificationEnabled are refreshed as well.
                        if (this.ClassPlaceNumber > 0)
                            this.ClassPlaceNumber = 0;
                    }
                    else
                    {
                        _exclude = false;
                        PlaceVisibility = Visibility.Visible;
                    }
                }
                else
                {
                    Console.WriteLine("Null");
                }
                // Exclude and QualificationEnabled both depend on the ID just copied, but neither
                // changed through its own setter, so their notices are raised here.
                this.RaisePropertyChanged(() => this.Exclude, false);
                this.RaisePropertyChanged(() => this.EntryResultStatus, false);
                this.RaisePropertyChanged(() => this.QualificationEnabled, false);
            }
        }

        /// <summary>
        /// Assigning this replaces EntryResultStatus with the list entry whose ID matches
        /// ExcludeReason.Excluded or ExcludeReason.None. That setter then recomputes _exclude from
        /// the found ID, so the final flag follows the list entry rather than the value assigned.
        /// If no entry matches, the status becomes null, and the ID and the flag written just
        /// before are kept. CatalogueEntryViewModel and its list must be set before this is
        /// assigned.
        /// </summary>
        public bool Exclude
        {
            get { return _exclude; }
            set
            {
                if (_exclude != value)
                    SetPropertyField(() => this.Exclude, ref _exclude, value, true);
                if (_exclude == true)
                    EntryResultStatus = CatalogueEntryViewModel.EntryResultStatusList.Where(x => x.EntryResultStatusID == (int)Common.ExcludeReason.Excluded).FirstOrDefault();
                else
                    EntryResultStatus = CatalogueEntryViewModel.EntryResultStatusList.Where(x => x.EntryResultStatusID == (int)Common.ExcludeReason.None).FirstOrDefault();
            }
        }

        public Visibility PlaceVisibility
        {
            get { return _placeVisiblility; }
            set
            {
                _placeVisiblility = value;
                this.RaisePropertyChanged(() => this.PlaceVisibility, false);
            }
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, recomputes ClassPlaceName from the number
        /// and re-announces QualificationEnabled.
        /// </summary>
        public int ClassPlaceNumber
        {
            get { return _classPlaceNumber; }
            set
            {
                this.SetPropertyField(() => this.ClassPlaceNumber, ref _classPlaceNumber, value, true);

                ClassPlaceName = StringHelper.GetPlaceNameFromNumber(value);
                this.RaisePropertyChanged(() => this.QualificationEnabled, false);
            }
        }

        /// <summary>
        /// Like ClassPlaceNumber, this recomputes its place name on every set, but it has no effect
        /// on qualification.
        /// </summary>
        public int SpecialClassPlaceNumber
        {
            get { return _specialClassPlaceNumber; }
            set
            {
                this.SetPropertyField(() => this.SpecialClassPlaceNumber, ref _specialClassPlaceNumber, value, true);

                SpecialClassPlaceName = StringHelper.GetPlaceNameFromNumber(value);
            }
        }

        /// <summary>
        /// The ClassPlaceNumber setter keeps this in step, and its own notice is what refreshes a
        /// bound label.
        /// </summary>
        public string ClassPlaceName
        {
            get { return _classPlaceName; }
            set
            {
                _classPlaceName = value;
                this.RaisePropertyChanged(() => this.ClassPlaceName, false);
            }
        }

        public int GroupID { get; set; }
        /// <summary>
        /// BreedSectionID, BreedID and ClassID are sent, together with EventEntryID, gender and
        /// ClassPlaceNumber, in the ClassPlaceChangedMessage raised when Qualification is set.
        /// </summary>
        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public int ClassID { get; set; }

        public string SpecialClassPlaceName
        {
            get { return _specialClassPlaceName; }
            set { this.SetPropertyField(() => this.SpecialClassPlaceName, ref _specialClassPlaceName, value, true); }
        }

        public int BreedPlaceNumber
        {
            get { return _breedPlaceNumber; }
            set { this.SetPropertyField(() => this.BreedPlaceNumber, ref _breedPlaceNumber, value, true); }
        }

        public int GenderPlaceNumber
        {
            get { return _genderPlaceNumber; }
            set { this.SetPropertyField(() => this.GenderPlaceNumber, ref _genderPlaceNumber, value, true); }
        }

        public bool ClassInBreed
        {
            get { return _classInBreed; }
            set { this.SetPropertyField(() => this.ClassInBreed, ref _classInBreed, value, true); }
        }

        public bool OverallPuppyWinner
        {
            get { return _overallPuppyWinner; }
            set { this.SetPropertyField(() => this.OverallPuppyWinner, ref _overallPuppyWinner, value, true); }
        }

        public bool OverallGroupPuppyWinner
        {
            get { return _overallGroupPuppyWinner; }
            set { this.SetPropertyField(() => this.OverallGroupPuppyWinner, ref _overallGroupPuppyWinner, value, true); }
        }

        public bool OverallShowPuppyWinner
        {
            get { return _overallShowPuppyWinner; }
            set { this.SetPropertyField(() => this.OverallShowPuppyWinner, ref _overallShowPuppyWinner, value, true); }
        }

        public int GroupPlaceNumber
        {
            get { return _groupPlaceNumber; }
            set { this.SetPropertyField(() => this.GroupPlaceNumber, ref _groupPlaceNumber, value, true); }
        }

        public bool ClassInGroup
        {
            get { return _classInGroup; }
            set { this.SetPropertyField(() => this.ClassInGroup, ref _classInGroup, value, true); }
        }

        public int ShowPlaceNumber
        {
            get { return _showPlaceNumber; }
            set { this.SetPropertyField(() => this.ShowPlaceNumber, ref _showPlaceNumber, value, true); }
        }

        public bool ClassInShow
        {
            get { return _classInShow; }
            set { this.SetPropertyField(() => this.ClassInShow, ref _classInShow, value, true); }
        }

        /// <summary>
        /// Plain flags that raise no change notice when set.
        /// </summary>
        public bool ClassInBreedAutomatic { get; set; }
        public bool ClassInGroupAutomatic { get; set; }
        public bool ClassInShowAutomatic { get; set; }

        /// <summary>
        /// True when any of the five award status IDs equals Withdrawn or Proxy from the
        /// Common.ClassResultStatus enum, not from the aliased contract class of the same name. For
        /// example, a ShowClassResultStatusID of Withdrawn makes it true whatever the other four
        /// IDs hold. The ID setters raise no notice for this value; the four ClassResultStatus
        /// object setters do.
        /// </summary>
        public bool AwardWithdrawn
        {
            get
            {
                if (this.BreedClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn || this.BreedClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
                    return true;

                if (this.GroupResultStatusID == (int)Common.ClassResultStatus.Withdrawn || this.GroupResultStatusID == (int)Common.ClassResultStatus.Proxy)
                    return true;

                if (this.GroupClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn || this.GroupClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
                    return true;

                if (this.ShowResultStatusID == (int)Common.ClassResultStatus.Withdrawn || this.ShowResultStatusID == (int)Common.ClassResultStatus.Proxy)
                    return true;

                if (this.ShowClassResultStatusID == (int)Common.ClassResultStatus.Withdrawn || this.ShowClassResultStatusID == (int)Common.ClassResultStatus.Proxy)
                    return true;

                return false;
            }

        }

        /// <summary>
        /// Unlike the group and show IDs, this one has no ClassResultStatus object property and no
        /// Fill lookup.
        /// </summary>
        private int _breedClassResultStatusID;
        public int BreedClassResultStatusID
        {
            get { return _breedClassResultStatusID; }
            set { this.SetPropertyField(() => this.BreedClassResultStatusID, ref _breedClassResultStatusID, value, true); }
        }

        private int _groupResultStatusID;
        public int GroupResultStatusID
        {
            get { return _groupResultStatusID; }
            set
            {
                this.SetPropertyField(() => this.GroupResultStatusID, ref _groupResultStatusID, value, true);
            }
        }

        private ClassResultStatus _groupResultStatus;
        /// <summary>
        /// Assigning a status copies its ID, then re-announces AwardWithdrawn and sends a
        /// save-changes message on every set, including the sets made by Fill. A null status keeps
        /// the previous ID, so AwardWithdrawn still reflects the old value.
        /// </summary>
        public ClassResultStatus GroupResultStatus
        {
            get { return _groupResultStatus; }
            set
            {
                _groupResultStatus = value;
                if (value != null)
                {
                    this.GroupResultStatusID = value.ClassResultStatusID;
                }
                this.RaisePropertyChanged(() => this.AwardWithdrawn, false);
                this.RaisePropertyChanged(() => this.GroupResultStatus, false);
                // This is sent even when the status is null or unchanged, so listeners get one
                // message per assignment.
                Messenger.Default.Send<SaveChangesMessageFromStatusChange>(new SaveChangesMessageFromStatusChange());
            }
        }

        private int _groupClassResultStatusID;
        public int GroupClassResultStatusID
        {
            get { return _groupClassResultStatusID; }
            set { this.SetPropertyField(() => this.GroupClassResultStatusID, ref _groupClassResultStatusID, value, true); }
        }

        private ClassResultStatus _groupClassResultStatus;
        /// <summary>
        /// Same pattern as GroupResultStatus, applied to the group class award ID.
        /// </summary>
        public ClassResultStatus GroupClassResultStatus
        {
            get { return _groupClassResultStatus; }
            set
            {
                _groupClassResultStatus = value;
                if (value != null)
                {
                    this.GroupClassResultStatusID = value.ClassResultStatusID;
                }
                this.RaisePropertyChanged(() => this.AwardWithdrawn, false);
                this.RaisePropertyChanged(() => this.GroupClassResultStatus, false);
                Messenger.Default.Send<SaveChangesMessageFromStatusChange>(new SaveChangesMessageFromStatusChange());
            }
        }

        private int _showResultStatusID;
        public int ShowResultStatusID
        {
            get { return _showResultStatusID; }
            set
            {
                this.SetPropertyField(() => this.ShowResultStatusID, ref _showResultStatusID, value, true);
            }
        }

        private ClassResultStatus _showResultStatus;
        /// <summary>
        /// Same pattern as GroupResultStatus, applied to the show award ID.
        /// </summary>
        public ClassResultStatus ShowResultStatus
        {
            get { return _showResultStatus; }
            set
            {
                _showResultStatus = value;
                if (value != null)
                {
                    this.ShowResultStatusID = value.ClassResultStatusID;
                }
                this.RaisePropertyChanged(() => this.AwardWithdrawn, false);
                this.RaisePropertyChanged(() => this.ShowResultStatus, false);
                Messenger.Default.Send<SaveChangesMessageFromStatusChange>(new SaveChangesMessageFromStatusChange());
            }
        }

        private int _showClassResultStatusID;
        public int ShowClassResultStatusID
        {
            get { return _showClassResultStatusID; }

            set
            {
                this.SetPropertyField(() => this.ShowClassResultStatusID, ref _showClassResultStatusID, value, true);
            }
        }

        private ClassResultStatus _showClassResultStatus;
        /// <summary>
        /// Same pattern as GroupResultStatus, applied to the show class award ID.
        /// </summary>
        public ClassResultStatus ShowClassResultStatus
        {
            get { return _showClassResultStatus; }
            set
            {
                _showClassResultStatus = value;
                if (value != null)
                {
                    this.ShowClassResultStatusID = value.ClassResultStatusID;
                }
                this.RaisePropertyChanged(() => this.AwardWithdrawn, false);
                this.RaisePropertyChanged(() => this.ShowClassResultStatus, false);
                Messenger.Default.Send<SaveChangesMessageFromStatusChange>(new SaveChangesMessageFromStatusChange());
            }
        }

        public string Comments { get; set; }

        #endregion

        #region Points
        /// <summary>
        /// Highest of the four levels. BreedPoints already returns at least GenderPoints, so Show
        /// 0, Group 4, stored breed 6 and Gender 10 give 10.
        /// </summary>
        public int Points
        {
            get
            {
                return new int[] { this.ShowPoints, this.GroupPoints, this.BreedPoints, this.GenderPoints }.Max();
            }
        }

        /// <summary>
        /// Not included in Points, and not capped like the other point values.
        /// </summary>
        public int ClassPoints { get; set; }

        /// <summary>
        /// Values above 25 are stored as 25, so 30 becomes 25. There is no lower bound, so
        /// negatives pass through; Group and Show points behave the same way.
        /// </summary>
        public int GenderPoints
        {
            get { return _genderPoints; }
            set
            {
                if (value > 25) { value = 25; }
                this.SetPropertyField(() => this.GenderPoints, ref _genderPoints, value, true);
            }
        }

        /// <summary>
        /// The getter never reports less than GenderPoints. A stored 6 with GenderPoints 10 reads
        /// as 10, while a stored 12 reads as 12.
        /// </summary>
        public int BreedPoints
        {
            get
            {
                if (_breedPoints > GenderPoints) { return _breedPoints; }
                else { return GenderPoints; }
            }
            set
            {
                if (value > 25) { value = 25; }
                this.SetPropertyField(() => this.BreedPoints, ref _breedPoints, value, true);
            }
        }

        public int GroupPoints
        {
            get { return _groupPoints; }
            set
            {
                if (value > 25) { value = 25; }
                this.SetPropertyField(() => this.GroupPoints, ref _groupPoints, value, true);
            }
        }

        public int ShowPoints
        {
            get { return _showPoints; }
            set
            {
                if (value > 25) { value = 25; }
                this.SetPropertyField(() => this.ShowPoints, ref _showPoints, value, true);
            }
        }

        public bool ChallengePrinted
        {
            get { return _challengePrinted; }
            set { this.SetPropertyField(() => this.ChallengePrinted, ref _challengePrinted, value, true); }
        }

        private bool _a20Printed;
        public bool A20Printed
        {
            get { return _a20Printed; }
            set { this.SetPropertyField(() => this.A20Printed, ref _a20Printed, value, true); }
        }

        private bool _cacibPrinted;
        public bool CacibPrinted
        {
            get { return _cacibPrinted; }
            set { this.SetPropertyField(() => this.CacibPrinted, ref _cacibPrinted, value, true); }
        }

        private int _cacibPlaceNumber;
        public int CacibPlaceNumber
        {
            get { return _cacibPlaceNumber; }
            set { this.SetPropertyField(() => this.CacibPlaceNumber, ref _cacibPlaceNumber, value, true); }
        }

        private string _qualification;
        /// <summary>
        /// After storing the value, this re-announces QualificationEnabled. Once both the linked
        /// entry and a status are present, it also sends a ClassPlaceChangedMessage carrying
        /// section, breed, gender, class, entry ID and the current class place.
        /// </summary>
        public string Qualification
        {
            get { return _qualification; }
            set
            {
                this.SetPropertyField(() => this.Qualification, ref _qualification, value, true);

                this.RaisePropertyChanged(() => this.QualificationEnabled, false);
                if (CatalogueEntryViewModel != null && this.EntryResultStatus != null)
                {
                    Messenger.Default.Send<ClassPlaceChangedMessage>(new ClassPlaceChangedMessage(this.BreedSectionID, this.BreedID,
                        this.CatalogueEntryViewModel.Gender,
                        this.ClassID, this.EventEntryID, this.ClassPlaceNumber));
                }
            }
        }

        /// <summary>
        /// True only when the linked entry exists, the status ID equals ExcludeReason.None and the
        /// entry is eligible; an excluded entry or a missing link gives false. The value is
        /// computed on read, so setters that affect it raise its notice explicitly.
        /// </summary>
        public bool QualificationEnabled
        {
            get
            {
                return (CatalogueEntryViewModel != null && this.EntryResultStatusID == (int)Common.ExcludeReason.None && this.CatalogueEntryViewModel.EligibleForQualification == true);
            }
        }

        #endregion

        /// <summary>
        /// GroupPlaceName and ShowPlaceName read this, and Fill copies it from the event's show.
        /// The value "Alternative" switches both names to the helper-based wording.
        /// </summary>
        public string GeneralSpecialsType { get; set; }

        /// <summary>
        /// Under "Alternative", this prefixes "Group " to the helper's place name. Otherwise 0
        /// gives an empty string, 1 to 3 give fixed titles and 4 to 9 give forms such as "5th in
        /// Group". Any other number, including 10 upward or a negative, gives the bare number, as
        /// in "12 in Group".
        /// </summary>
        public string GroupPlaceName
        {
            get
            {
                if (this.GeneralSpecialsType == "Alternative")
                    return String.Format("Group " + StringHelper.GetPlaceNameFromNumber(GroupPlaceNumber));

                switch (this.GroupPlaceNumber)
                {
                    case 0: return "";
                    case 1: return "Best In Group";
                    case 2: return "R/Up In Group";
                    case 3: return "3rd in Group";
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9: return String.Format("{0}th in Group", this.GroupPlaceNumber.ToString());
                    default: return String.Format(this.GroupPlaceNumber.ToString() + " in Group");
                }
            }
        }

        /// <summary>
        /// Same scheme as GroupPlaceName, using "BIS " and "in Show". For example, 2 gives "R/Up In
        /// Show" and 11 gives "11 in Show".
        /// </summary>
        public string ShowPlaceName
        {
            get
            {
                if (this.GeneralSpecialsType == "Alternative")
                    return String.Format("BIS " + StringHelper.GetPlaceNameFromNumber(ShowPlaceNumber));

                switch (this.ShowPlaceNumber)
                {
                    case 0: return "";
                    case 1: return "Best In Show";
                    case 2: return "R/Up In Show";
                    case 3: return "3rd in Show";
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9: return String.Format("{0}th in Show", this.ShowPlaceNumber.ToString());
                    default: return String.Format(this.ShowPlaceNumber.ToString() + " in Show");
                }
            }
        }

        /// <summary>
        /// Resolves the stored IDs to status objects from the export, so the IDs must already be
        /// loaded. The entry status is replaced only when a match exists. Each award status is
        /// assigned even when its lookup yields null, which keeps its ID, and each of those four
        /// assignments sends a save-changes message. Setting EntryResultStatus first lets exclusion
        /// and place visibility follow the loaded ID before QualificationEnabled is re-announced at
        /// the end.
        /// </summary>
        internal void Fill(EventExport eventExport)
        {
            var result = eventExport.EntryResultStatusList.FirstOrDefault(x => x.EntryResultStatusID == this.EntryResultStatusID);
            if (result != null)
            {
                this.EntryResultStatus = result;
            }
            this.GroupResultStatus = eventExport.ClassResultStatusList.FirstOrDefault(x => x.ClassResultStatusID == this.GroupResultStatusID);
            this.GroupClassResultStatus = eventExport.ClassResultStatusList.FirstOrDefault(x => x.ClassResultStatusID == this.GroupClassResultStatusID);
            this.ShowResultStatus = eventExport.ClassResultStatusList.FirstOrDefault(x => x.ClassResultStatusID == this.ShowResultStatusID);
            this.ShowClassResultStatus = eventExport.ClassResultStatusList.FirstOrDefault(x => x.ClassResultStatusID == this.ShowClassResultStatusID);
            this.GeneralSpecialsType = eventExport.Show.GeneralSpecialsType;
            this.RaisePropertyChanged(() => this.QualificationEnabled, false);
        }



    }
}
