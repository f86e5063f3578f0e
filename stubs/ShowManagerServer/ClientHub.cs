// Stand-in for the steward server's SignalR hub at /clientHub.
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using ShowManager.Blazor.Contracts;

namespace ShowManager.Server.Stub
{
    public class ClientHub : Hub
    {
        private readonly EventStore _store;

        public ClientHub(EventStore store)
        {
            _store = store;
        }

        public static string GetGroupName(int eventID)
        {
            return "event-" + eventID;
        }

        /// <summary>
        /// Adds the connection to the event's group when the PIN matches the stored event.
        /// </summary>
        public async Task<bool> JoinEvent(int eventID, string eventPin)
        {
            if (!IsValidEvent(eventID, eventPin))
                return false;

            await Groups.AddToGroupAsync(Context.ConnectionId, GetGroupName(eventID));
            return true;
        }

        /// <summary>
        /// Merges a steward's results into the event's stored results and passes the message on
        /// to the event group's other connections as "ReceiveEventResultMessage".
        /// </summary>
        public async Task<bool> SendEventResultMessage(EventResultMessage message)
        {
            if (message == null || !IsValidEvent(message.EventID, message.EventPIN))
                return false;

            _store.MergeResults(message.EventID, message.EventPIN, message);
            await Clients.OthersInGroup(GetGroupName(message.EventID)).SendAsync("ReceiveEventResultMessage", message);
            return true;
        }

        private bool IsValidEvent(int eventID, string eventPin)
        {
            try
            {
                _store.LoadEvent(eventID, eventPin, out _);
                return true;
            }
            catch (ServerError)
            {
                return false;
            }
        }
    }
}
