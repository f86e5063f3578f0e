/*
 * Pairs a message text with a ToastNotifications NotificationType, which the constructor defaults
 * to Information; both stay writable.
 */
using System;
using ToastNotifications;

namespace ShowManager.Client.Messages
{
    public class ShowToastMessage
    {
        public ShowToastMessage(string message)
        {
            Message = message;
            Type = NotificationType.Information;
        }

        public string Message { get; set; }
        public NotificationType Type { get; set; }
    }
}
