// Stand-in for MvvmLight's GalaSoft.MvvmLight.Messaging.DialogMessage, which the net45 build of
// MvvmLightLibs 5.4.1.1 lacks.
using System;
using System.Windows;

namespace GalaSoft.MvvmLight.Messaging
{
    /// <summary>
    /// Asks a receiver to show a message box; the receiver passes the user's answer to
    /// ProcessCallback.
    /// </summary>
    public class DialogMessage : GenericMessage<string>
    {
        private readonly Action<MessageBoxResult> _callback;

        public DialogMessage(string content, Action<MessageBoxResult> callback)
            : base(content)
        {
            _callback = callback;
        }

        public string Caption { get; set; }

        public MessageBoxButton Button { get; set; }

        public MessageBoxImage Icon { get; set; }

        /// <summary>
        /// Does nothing when no callback was given.
        /// </summary>
        public void ProcessCallback(MessageBoxResult result)
        {
            if (_callback != null)
            {
                _callback(result);
            }
        }
    }
}
