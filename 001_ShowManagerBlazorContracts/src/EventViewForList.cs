/*
 * Summary of an event for listings and calendars: dates, location, club, type, entry and schedule
 * status, catalogue and result links, display names and colours. Its one method formats the event
 * date, or the date range when the end date differs.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class EventViewForList

    {

        public int EventID {get;set;}
        public string Name { get; set; }
        public string LocationState { get; set; }
        public string ClubState {get;set;}
        public int ClubID {get;set;}
        public int EventTypeID {get;set;}
        public string EventTypeDescription {get;set;}
        /// <summary>
        /// EventDate is required while EventEndDate is nullable. GetEventDateDisplay treats a null
        /// end date, or one equal to EventDate, as a single date.
        /// </summary>
        public DateTime EventDate {get;set;}
        public DateTime EntryCloseDate {get;set;}
        public DateTime DateForCalendar {get;set;}
        public bool OnlineEntry {get;set;}
        public bool IsClosed {get;set;}
        public int? OwnedByUserID {get;set;}
        public string CalendarColor {get;set;}
        public string Address {get;set;}
        public string Suburb {get;set;}
        public string PostCode {get;set;}
        public int? EventGroupID {get;set;}
        public bool IsEnabled {get;set;}
        public bool IsSystemEvent {get;set;}
        public bool IsAuthorised {get;set;}
        public int EventTypeGroupID {get;set;}
        public string EventTypeCode {get;set;}
        public string SubHeading {get;set;}
        /// <summary>
        /// Nullable, so null is distinct from a count of zero entries.
        /// </summary>
        public int? CountOfEventEntry {get;set;} 
        public bool IsCatalogueEvent {get;set;} 
        public string ScheduleURL {get;set;}
        public bool IsPaid {get;set;}

        public bool IsAllBreedsShow {get;set;}
        public bool AutomaticEntry {get;set;} 
		public DateTime? EventEndDate {get;set;}
		public DateTime? TimeStamp {get;set;}
		public int? SequenceOrder {get;set;}

		public bool IsSchedule {get;set;}
		public bool IsScheduleApproved {get;set;}
		public bool IsHidden {get;set;}
		public bool IsStateBodyAffiliate {get;set;}
		public string ScheduleStatusName {get;set;}
		public int? ScheduleStatusID {get;set;}
		public DateTime? OnlineEntryCloseDate {get;set;}

		public DateTime? OnlineCatalogueReleaseDateTime { get;set;}
        public bool HasResults { get; set; }
        public bool IsCataloguePublished { get; set; }

		public string LocationName {get;set;}
        public int LocationID { get; set; }
        public string LocationAddress {get;set;}
        public string LocationShortAddress {get;set;}
		public string ShowColour {get;set;}
		public int CalendarSequenceOrder {get;set;}
		public bool IsInfoItem {get;set;}

        public string VideoPath {get;set;}

        public string CatalogueURL { get; set; }

        public string MarkedCatalogueURL { get; set; } 
        public string BreedNumbersURL { get; set; }
        public bool HasAlert {get;set;}
        public int EventStatusID { get; set; }

        public string DisplayName { get; set; }
        public string ShortDisplayName { get; set; }

        /// <summary>
        /// Builds the date text with the given format, using "dd-MMM-yyyy" when the format is null
        /// or empty.
        /// </summary>
        public string GetEventDateDisplay(string dateFormat)
        {
            if (string.IsNullOrEmpty(dateFormat))
            {
                dateFormat = "dd-MMM-yyyy";
            }
           // The comparison includes the time of day, so an end on the same day at a different
           // time still prints a range. An end that is null or equal to EventDate gives one date.
           if (EventEndDate != null && EventEndDate != EventDate)
           {
                // Month names for MMM come from the current culture, because ToString is given no
                // format provider.
                return $"{EventDate.ToString(dateFormat)} to {EventEndDate.Value.ToString(dateFormat)}";
           }
		  return EventDate.ToString(dateFormat);
		}
    }
}
