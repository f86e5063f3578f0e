/*
 * Two format names holding the same pattern: short weekday, day, short month, year.
 */
namespace ShowManager.Client.Constants
{
    public class DateFormats
    {
        public const string ReportSelectorEventDateFormat = "ddd dd MMM yyyy";
        public const string LongDayDayShortMonthYearFormat = "ddd dd MMM yyyy";
    }
}
