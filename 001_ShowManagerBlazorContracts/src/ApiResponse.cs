/*
 * Generic envelope for a call's result: a typed Payload, an error flag, an error level and
 * message, and the HTTP status code.
 */
using System.Net;

namespace ShowManager.Blazor.Contracts
{
    public class ApiResponse<T>
    {
        public ApiResponse() { }

        public ApiResponse(T payload) 
        {
             Payload = payload;
        }

        public bool HasError { get; set; }
        public int ErrorLevel { get; set; }
        public string ErrorString { get; set; }

        public T Payload { get; set; }

        public HttpStatusCode HttpStatusCode { get; set; }

    }
}
