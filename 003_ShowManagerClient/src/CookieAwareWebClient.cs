/*
 * Keeps one shared WebClient that carries cookies across requests. Each HTTP request the client
 * creates is given the same CookieContainer, so cookies set by one response are sent on later
 * calls. ClientResponse pairs a payload with an error flag and message.
 */
using System;
using System.Net;
using System.Text;

namespace ShowManager.Client
{
    /// <summary>
    /// A web client that keeps the cookies the server sets and sends them back.
    /// </summary>
    public class CookieAwareWebClient : WebClient
    {
        /// <summary>
        /// One container for the life of the client, shared by every HTTP request it makes.
        /// </summary>
        public CookieContainer CookieContainer { get; } = new CookieContainer();

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            // Requests that are not HTTP are returned without cookies attached.
            if (request is HttpWebRequest httpRequest)
                httpRequest.CookieContainer = CookieContainer;
            return request;
        }
    }

    public class ClientResponse<T>
    {
        public T Payload { get; set; }
        public bool HasError { get; set; }
        public string Error { get; set; }
    }

    static public class CookieAwareWebClientManager
    {
        static CookieAwareWebClient _webClient = null;
        static public CookieAwareWebClient WebClient
        {
            get
            {
                // The client is created on first read with UTF-8 text encoding. Assigning null
                // makes the next read create a fresh client whose cookies start empty.
                if (_webClient == null)
                {
                    _webClient = new CookieAwareWebClient();
                    _webClient.Encoding = UTF8Encoding.UTF8;
                }
                return _webClient;
            }
            set
            {
                _webClient = value;
            }
        }
    }
}
