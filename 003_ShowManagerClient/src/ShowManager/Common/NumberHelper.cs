/*
 * Wraps two checks: the Visual Basic runtime's numeric test for any object, and 32-bit integer
 * parsing.
 */
namespace ShowManager.Common
{
    using Microsoft.VisualBasic;

    public static class NumberHelper
    {
        public static bool IsNumeric(object item)
        {
            return Information.IsNumeric(item);
        }

        public static bool IsInt32(string item)
        {
            return int.TryParse(item, out _);
        }
    }
}
