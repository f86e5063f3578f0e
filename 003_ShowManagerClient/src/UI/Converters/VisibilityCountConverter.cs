/*
 * Maps an integer to a Visibility by comparing it with HiddenValue; null or non-int input always
 * maps to NotVisibleType.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Globalization;

namespace ShowManager.Client.UI.Converters
{
    class VisibilityCountConverter : IValueConverter
    {
        /// <summary>
        /// Defaults to Hidden, which keeps the element's layout space; setting Collapsed removes
        /// the element from layout instead.
        /// </summary>
        private Visibility _notVisibleType = Visibility.Hidden;

        public int HiddenValue { get; set; }
        public bool Reverse { get; set; }

        public Visibility NotVisibleType
        {
            get { return _notVisibleType; }
            set { this._notVisibleType = value; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return NotVisibleType;
            if (value is int)
            {
                // With HiddenValue 0, a count of 0 gives NotVisibleType and 3 gives Visible;
                // Reverse flips this so that only 0 is Visible.
                if (Reverse)
                {
                    if ((int)value == HiddenValue)
                        return Visibility.Visible;
                    return NotVisibleType;
                }

                if ((int)value == HiddenValue)
                    return NotVisibleType;
                return Visibility.Visible;
            }
            else
                return NotVisibleType;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
