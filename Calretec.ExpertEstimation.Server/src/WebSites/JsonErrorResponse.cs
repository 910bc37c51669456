/*
 * Turns an exception into a JSON body with the exception's message and the short name of its type,
 * and sends it with HTTP status 500.
 */
using Nancy;
using Nancy.Responses;
using System;

namespace Calretec.ExpertEstimation.Server.WebSites
{
    public class JsonErrorResponse : JsonResponse
    {
        private JsonErrorResponse(object model, DefaultJsonSerializer serializer) : base(model, serializer)
        {
            StatusCode = HttpStatusCode.InternalServerError;
        }

        public static JsonErrorResponse FromException(Exception exc)
        {
            // Only the message and the type name are serialized; the stack trace is not sent to
            // the client.
            return new JsonErrorResponse(new { Message = exc.Message, Type = exc.GetType().Name }, new DefaultJsonSerializer()) { StatusCode = HttpStatusCode.InternalServerError };
        }
    }
}
