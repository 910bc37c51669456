/*
 * Defines a serializable exception type that adds no state of its own, and each constructor passes
 * its arguments on to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Server.Infrastructure.Exceptions
{
    [Serializable]
    public class ClientIdTokenMismatchException : Exception
    {
        /// <summary>
        /// No message is passed here, so Message falls back to the default text of Exception.
        /// </summary>
        public ClientIdTokenMismatchException()
        {
        }

        public ClientIdTokenMismatchException(string message) : base(message)
        {
        }

        public ClientIdTokenMismatchException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ClientIdTokenMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
