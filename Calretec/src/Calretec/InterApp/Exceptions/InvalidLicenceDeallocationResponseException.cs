/*
 * Exception for a non-success HTTP reply to a licence deallocation request, whose message names
 * the client identifier and the status code.
 */
using System;
using System.Net;

namespace Calretec.InterApp.Exceptions
{
    public class InvalidLicenceDeallocationResponseException : Exception
    {
        private const string ErrorMessagePattern =
            "Invalid response received for deallocation of licence for ClientId '{0}'. Http Status Code Received was '{1}'.";

        /// <summary>
        /// The status code is formatted by enum name, so a 500 reply reads 'InternalServerError' in
        /// the message.
        /// </summary>
        public InvalidLicenceDeallocationResponseException(string clientId, HttpStatusCode statusCode) : base(
            string.Format(ErrorMessagePattern, clientId, statusCode))
        {
        }
    }
}
