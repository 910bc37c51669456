/*
 * Defines a serializable exception type whose constructors pass the message and inner exception on
 * to Exception, so callers can catch it by its type.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Server.Infrastructure.Exceptions
{
    [Serializable]
    public class ClientIdRequiredException : Exception
    {
        /// <summary>
        /// With no arguments, a fixed message is supplied instead of the default text of Exception.
        /// </summary>
        public ClientIdRequiredException() : base("The client session id is required to use this operation")
        {
        }

        public ClientIdRequiredException(string message) : base(message)
        {
        }

        public ClientIdRequiredException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ClientIdRequiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
