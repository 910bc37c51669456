/*
 * Exception for a non-success HTTP reply to a licence allocation request, whose message names the
 * client identifier and the status code.
 */
using System;
using System.Net;

namespace Calretec.InterApp.Exceptions
{
    public class InvalidLicenceAllocationResponseException : Exception
    {
        private const string ErrorMessagePattern =
            "Invalid response received for allocation of licence for ClientId '{0}'. Http Status Code Received was '{1}'.";

        /// <summary>
        /// The status code is formatted by enum name, so a 404 reply reads 'NotFound' in the
        /// message.
        /// </summary>
        public InvalidLicenceAllocationResponseException(string clientId, HttpStatusCode statusCode) : base(
            string.Format(ErrorMessagePattern, clientId, statusCode))
        {
        }
    }
}
