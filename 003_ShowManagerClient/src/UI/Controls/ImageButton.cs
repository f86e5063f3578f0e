/*
 * A Button subclass that adds three dependency properties (an icon URI string, a text string and a
 * Visibility for that text) so that styles and templates can bind to them. It adds no behavior of
 * its own and only stores these values through GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;


namespace ShowManager.Client.UI.Controls
{
    public class ImageButton : Button
    {
        /// <summary>
        /// Defaults to Visible, so the text shows unless a style, binding or setter changes it to
        /// Collapsed or Hidden.
        /// </summary>
        public static readonly DependencyProperty TextVisbilityProperty =
            DependencyProperty.Register("TextVisbility", typeof(Visibility), typeof(ImageButton), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ButtonIconUriProperty =
            DependencyProperty.Register("ButtonIconUri", typeof(string), typeof(ImageButton), null);

        public static readonly DependencyProperty ButtonTextProperty =
            DependencyProperty.Register("ButtonText", typeof(string), typeof(ImageButton), null);


        public Visibility TextVisbility
        {
            get { return (Visibility)GetValue(TextVisbilityProperty); }
            set { SetValue(TextVisbilityProperty, value); }
        }
        public string ButtonIconUri
        {
            get { return (string)GetValue(ButtonIconUriProperty); }
            set { SetValue(ButtonIconUriProperty, value); }
        }

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }
    }
}
