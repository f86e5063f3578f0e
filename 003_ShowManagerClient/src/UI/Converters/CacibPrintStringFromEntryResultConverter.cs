/*
 * Builds the caption for a CACIB print button from an EntryResult in the first multi-binding slot,
 * as the exhibit number, a space, then the status text; anything else in that slot yields plain
 * "Print".
 */
using System;
using System.Globalization;
using ShowManager.Client.Model;
using System.Windows.Data;

namespace ShowManager.Client.UI.Converters
{
    public class CacibPrintStringFromEntryResultConverter : IMultiValueConverter
    {
        public string PrintText { get; set; }

        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value[0] is EntryResult)
            {
                EntryResult entryResult = (EntryResult)value[0];
                string printText = "Print";
                if (entryResult.AwardWithdrawn)
                {
                    if (entryResult.AwardWithdrawnStatusID == 3)
                        printText = "Disqualified";
                    else
                        printText = "Award Withdrawn";
                }

                // Printed state and PrintText are checked after the withdrawal check and override
                // it: exhibit 12 with status 3 gives "12 Disqualified" only while CacibPrinted is
                // false and PrintText is empty.
                if (entryResult.CacibPrinted)
                {
                    printText = "Reprint";
                }
                else if (!string.IsNullOrEmpty(this.PrintText))
                {
                    printText = this.PrintText;
                }

                return (string.Format("{0} {1}", entryResult.ExhibitNumber, printText));
            }

            return "Print";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
