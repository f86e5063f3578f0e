/*
 * A keypad control whose buttons all route presses into KeyPadButtonPressed. A TextBox or
 * PasswordBox opts in by setting the attached Attach property to true, which hooks its GotFocus
 * event so that the focused element becomes the static _selectedHost. While a host is selected,
 * digits, "<" and "C"/"c" edit that host's Text or Password. Otherwise they edit this keypad's own
 * KeyPadValue. Because _selectedHost is static, every KeyPad instance shares it. It is cleared
 * when any keypad loads, or when Attach is set back to false on that host.
 */
using System;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;


namespace ShowManager.Client.UI.Controls
{
    /// <summary>
    /// Interaction logic for KeyPad.xaml
    /// </summary>
    public partial class KeyPad : UserControl
    {
        // PasswordBox, TextBox or null
        private static DependencyObject _selectedHost;

        public KeyPad()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Collects keys only when no host is selected. It starts null, and null + "5" gives "5",
        /// so the first digit needs no special case.
        /// </summary>
        public string KeyPadValue
        {
            get { return (string)GetValue(KeyPadValueProperty); }
            set { SetValue(KeyPadValueProperty, value); }
        }

        public static readonly DependencyProperty KeyPadValueProperty =
            DependencyProperty.Register("KeyPadValue",
                            typeof(string),
                            typeof(KeyPad),
            new FrameworkPropertyMetadata(
                null));

        /// <summary>
        /// An attached bool that any element can carry. The property system calls
        /// OnTouchKeypadChanged only when the value actually changes, so setting true twice does
        /// not add the focus handlers twice.
        /// </summary>
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached(
                "Attach",                   // Name of the attached property
                typeof(bool),               // Type of property
                typeof(KeyPad),      // Owner type
                new UIPropertyMetadata(
                    false,                  // Default value
                    OnTouchKeypadChanged    // Callback
                )
            );

        /// <summary>
        /// Static Get/Set pair that XAML uses for the attached property. Both throw
        /// ArgumentNullException on a null element.
        /// </summary>
        public static bool GetAttach(DependencyObject element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            return (bool)element.GetValue(AttachProperty);
        }

        public static void SetAttach(DependencyObject element, bool value)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            element.SetValue(AttachProperty, value);
        }

        public static void OnTouchKeypadChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {

            if (sender == null)
                return;
            // The cast throws InvalidCastException if Attach is set on a DependencyObject that is
            // not a FrameworkElement.
            var host = (FrameworkElement)sender;
            if ((bool)e.NewValue)
            {
                host.GotFocus += OnHostGotFocus;
                host.LostFocus += OnHostLostFocus;
            }
            else
            {
                // Unhooks the handlers, and drops the selection if this element was the current
                // host, so keys stop going to a detached element.
                host.GotFocus -= OnHostGotFocus;
                host.LostFocus -= OnHostLostFocus;
                if (_selectedHost == host)
                    _selectedHost = null;
            }
        }

        private static void OnHostGotFocus(object sender, RoutedEventArgs e)
        {
            // Whichever attached element most recently got focus becomes the target for every
            // keypad.
            _selectedHost = (DependencyObject)sender;
        }

        /// <summary>
        /// Does nothing, so the last focused host stays selected and keeps receiving keys after
        /// focus moves elsewhere.
        /// </summary>
        private static void OnHostLostFocus(object sender, RoutedEventArgs e)
        {
        }



        private void KeyPadButtonPressed(object sender, RoutedEventArgs e)
        {
            // A sender that is neither kind of button leaves this empty. An empty string matches
            // no case below, so the press does nothing.
            var buttonContent = String.Empty;
            // NumericKeyPadButton derives from Button, so it must be tested first. A plain
            // Button's Content must be a TextBlock, or the cast throws.
            if (sender is NumericKeyPadButton)
                buttonContent = ((NumericKeyPadButton)sender).ContentValue;
            else if (sender is Button)
                buttonContent = ((TextBlock)((Button)sender).Content).Text;

            // if there is a designated host use the attached behavior to update host text box
            if (_selectedHost != null)
                updateSelectedHost(buttonContent);
            // else simple pad is used update display string is attached to the keypad element
            else
                switch (buttonContent)
                {
                    case @"1":
                    case @"2":
                    case @"3":
                    case @"4":
                    case @"5":
                    case @"6":
                    case @"7":
                    case @"8":
                    case @"9":
                    case @"0":
                        // Appends the digit, e.g. "12" + "3" becomes "123".
                        KeyPadValue += buttonContent;
                        break;
                    case @"<":
                        // Removes the last character, so "123" becomes "12". A null or empty value
                        // is left unchanged.
                        if (!String.IsNullOrWhiteSpace(buttonContent) && !String.IsNullOrEmpty(KeyPadValue))
                            if (_selectedHost != null)
                            { }
                            else
                                KeyPadValue = KeyPadValue.Substring(0, KeyPadValue.Length - 1);
                        break;
                    case @"C":
                    case @"c":
                        // Clears to an empty string, not to null.
                        KeyPadValue = "";
                        break;
                }
        }

        /// <summary>
        /// Dispatches on the host's runtime type. Any other attached type reaches the message box
        /// instead of being edited.
        /// </summary>
        private void updateSelectedHost(string buttonContent)
        {
            if (_selectedHost is PasswordBox)
                updateSelectedHostPasswordBox(buttonContent, (PasswordBox)_selectedHost);
            else if (_selectedHost is TextBox)
                updateSelectedHostTextBox(buttonContent, (TextBox)_selectedHost);
            else
                MessageBox.Show("Unknown host type " + _selectedHost.GetType().ToString());
        }

        private void updateSelectedHostPasswordBox(string buttonContent, PasswordBox host)
        {
            switch (buttonContent)
            {
                case @"1":
                case @"2":
                case @"3":
                case @"4":
                case @"5":
                case @"6":
                case @"7":
                case @"8":
                case @"9":
                case @"0":
                    // Appends to the end of Password. PasswordBox has no Text property, so it
                    // needs its own copy of the switch.
                    host.Password += buttonContent;
                    break;
                case @"<":
                    // Trims one character, e.g. "1234" becomes "123". An empty password is left
                    // alone.
                    if (!String.IsNullOrWhiteSpace(buttonContent) && !String.IsNullOrEmpty(host.Password))
                        host.Password = host.Password.Substring(0, host.Password.Length - 1);
                    break;
                case @"C":
                case @"c":
                    host.Password = "";
                    break;
            }
        }

        private void updateSelectedHostTextBox(string buttonContent, TextBox host)
        {
            switch (buttonContent)
            {
                case @"1":
                case @"2":
                case @"3":
                case @"4":
                case @"5":
                case @"6":
                case @"7":
                case @"8":
                case @"9":
                case @"0":
                    // Always appends at the end of Text, whatever the caret position or selection.
                    host.Text += buttonContent;
                    break;
                case @"<":
                    // Drops the final character of Text, e.g. "45" becomes "4". An empty box is
                    // left unchanged.
                    if (!String.IsNullOrWhiteSpace(buttonContent) && !String.IsNullOrEmpty(host.Text))
                        host.Text = host.Text.Substring(0, host.Text.Length - 1);
                    break;
                case @"C":
                case @"c":
                    host.Text = "";
                    break;
            }
        }

        /// <summary>
        /// Clears the shared host whenever a keypad loads. Keys then go to KeyPadValue until an
        /// attached element gets focus again.
        /// </summary>
        private void NumericKeyPad_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedHost = null;
        }
    }
}
