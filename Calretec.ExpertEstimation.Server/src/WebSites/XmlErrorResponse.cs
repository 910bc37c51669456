/*
 * Wraps an exception in a Nancy response with status 500 and exposes the exception's message and
 * stack trace as properties.
 */
using Nancy;
using System;

namespace Calretec.ExpertEstimation.Server.WebSites
{
    public class XmlErrorResponse : Response
    {
        private readonly Exception _exception;

        private XmlErrorResponse(Exception exception)
        {
            _exception = exception;
            StatusCode = HttpStatusCode.InternalServerError;
        }

        public string ErrorMessage => _exception.Message;

        public string ErrorTrace => _exception.StackTrace;

        public static XmlErrorResponse FromException(Exception exc)
        {
            // The bootstrapper's error handler uses this when the client accepts an XML type.
            return new XmlErrorResponse(exc) { StatusCode = HttpStatusCode.InternalServerError };
        }
    }
}
