/*
 * Provides the error and request-time fields inherited by each NZ response type shown here;
 * RequestDateTime is kept as a string.
 */
using System;

namespace ShowManager.Server.Data.Contracts.NZ
{
    public class ResponseBase
    {
        public Boolean HasError { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string RequestDateTime { get; set; }
    }
}
