/*
 * Picks GreaterThanStyle for items whose integer value is above 5 and DefaultStyle otherwise, so 6
 * gets the alternate style while 5 or a null item keeps the default.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace ShowManager.Client.UI.Converters
{
    class StyleCountSelector : StyleSelector
    {
        public Style DefaultStyle { get; set; }
        public Style GreaterThanStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item != null)
            {
                if ((int)item > 5)
                    return GreaterThanStyle;
            }
            return DefaultStyle;
        }
    }
}
