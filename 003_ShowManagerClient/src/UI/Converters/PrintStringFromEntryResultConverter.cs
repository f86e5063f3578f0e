/*
 * Two multi-value converters turn an EntryResult in the first binding slot into a button caption
 * of exhibit number plus status. They differ only in which printed flag marks a reprint:
 * ChallengePrinted or A20Printed. Both read the same withdrawal fields, and both fall back to
 * "Print" when the first value is not an EntryResult. Conversion is one-way, and ConvertBack
 * throws.
 */
using System;
using System.Globalization;
using ShowManager.Client.Model;
using System.Windows.Data;

namespace ShowManager.Client.UI.Converters
{
    public class PrintStringFromEntryResultConverter : IMultiValueConverter
    {
        /// <summary>
        /// Optional caption that replaces the default or withdrawal wording when the entry is not
        /// yet printed; null or empty keeps the computed text.
        /// </summary>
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

                // Reprint wins over any withdrawal text, so a withdrawn entry that is already
                // printed still shows, for example, "7 Reprint".
                if (entryResult.ChallengePrinted)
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

    public class A20PrintStringFromEntryResultConverter : IMultiValueConverter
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

                // Same order as above but keyed on A20Printed; an unprinted entry with PrintText
                // "Issue" shows, for example, "7 Issue".
                if (entryResult.A20Printed)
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
