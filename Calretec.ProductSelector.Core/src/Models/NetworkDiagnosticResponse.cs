/*
 * An immutable result of one connectivity check. NetworkDiagnosticService sets StatusCode to
 * InternalServerError when the check threw and to ServiceUnavailable for a failed licence check.
 */
using System.Net;

namespace Calretec.ProductSelector.Core.Models
{
    public sealed class NetworkDiagnosticResponse
    {
        public NetworkDiagnosticResponse(string serviceName, bool online,string errorMessage, HttpStatusCode statusCode)
        {
            ServiceName = serviceName;
            Online = online;
            ErrorMessage = errorMessage;
            StatusCode = statusCode;
        }

        public string ServiceName { get; }

        public bool Online { get; }
        public string ErrorMessage { get; }

        public HttpStatusCode StatusCode { get; }
    }
}
