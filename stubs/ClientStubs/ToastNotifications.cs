// Stand-in for ToastNotifications (v1 API): a bindable list of shown messages, each dropped after
// its lifetime.
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace ToastNotifications
{
    public enum NotificationType
    {
        Information,
        Success,
        Warning,
        Error
    }

    /// <summary>
    /// One shown toast.
    /// </summary>
    public class Notification
    {
        internal Notification(string message, NotificationType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; private set; }

        public NotificationType Type { get; private set; }
    }

    /// <summary>
    /// Keeps the shown toasts in Notifications. The list is changed only on the thread that owns
    /// it: the synchronization context current when the source was created, or, if there was none,
    /// the one current when Show is called.
    /// </summary>
    public class NotificationsSource
    {
        private readonly SynchronizationContext _context;

        public NotificationsSource()
        {
            _context = SynchronizationContext.Current;
            Notifications = new ObservableCollection<Notification>();
            NotificationLifeTime = TimeSpan.FromSeconds(3);
            MaximumNotificationCount = 10;
        }

        /// <summary>
        /// How long a toast stays. Zero or less keeps it until newer toasts push it out.
        /// </summary>
        public TimeSpan NotificationLifeTime { get; set; }

        /// <summary>
        /// The most toasts shown at once; the oldest is dropped first. Zero or less means no limit.
        /// </summary>
        public int MaximumNotificationCount { get; set; }

        public ObservableCollection<Notification> Notifications { get; private set; }

        public void Show(string message, NotificationType type)
        {
            var notification = new Notification(message, type);
            var context = _context ?? SynchronizationContext.Current;

            RunOn(context, () =>
            {
                Notifications.Add(notification);
                while (MaximumNotificationCount > 0 && Notifications.Count > MaximumNotificationCount)
                {
                    Notifications.RemoveAt(0);
                }
            });

            var lifeTime = NotificationLifeTime;
            if (lifeTime > TimeSpan.Zero && lifeTime.TotalMilliseconds <= int.MaxValue)
            {
                Task.Delay(lifeTime).ContinueWith(t => RunOn(context, () => Notifications.Remove(notification)));
            }
        }

        /// <summary>
        /// With no owning context (no UI thread) the list is changed under a lock instead.
        /// </summary>
        private void RunOn(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                lock (Notifications)
                {
                    action();
                }
            }
            else if (context == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                context.Post(state => action(), null);
            }
        }
    }
}
