/*
 * A Button subclass carrying two string dependency properties, DisplayValue and ContentValue, both
 * defaulting to null. KeyPad.KeyPadButtonPressed reads ContentValue, not the button's Content, as
 * the key's value.
 */
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.UI.Controls
{
    public class NumericKeyPadButton : Button
    {
        public string DisplayValue
        {
            get { return (string)GetValue(DisplayValueProperty); }
            set { SetValue(DisplayValueProperty, value); }
        }
        public string ContentValue
        {
            get { return (string)GetValue(ContentValueProperty); }
            set { SetValue(ContentValueProperty, value); }
        }

        public static readonly DependencyProperty DisplayValueProperty =
            DependencyProperty.Register("DisplayValue",
                            typeof(string),
                            typeof(NumericKeyPadButton),
            new FrameworkPropertyMetadata(
                null));

        /// <summary>
        /// The value KeyPad acts on: a digit, "&lt;", "C" or "c". A null or other value matches
        /// none of KeyPad's cases, so a press is ignored.
        /// </summary>
        public static readonly DependencyProperty ContentValueProperty =
            DependencyProperty.Register("ContentValue",
                            typeof(string),
                            typeof(NumericKeyPadButton),
            new FrameworkPropertyMetadata(
                null));
    }
}
