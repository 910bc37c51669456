/*
 * Defines a serializable exception type with no fields of its own, relying on Exception for its
 * message and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Server.Infrastructure.Exceptions
{
    [Serializable]
    public class ProjectDoesNotExistException : Exception
    {
        public ProjectDoesNotExistException()
        {
        }

        public ProjectDoesNotExistException(string message) : base(message)
        {
        }

        public ProjectDoesNotExistException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, and the base constructor restores the
        /// stored state.
        /// </summary>
        protected ProjectDoesNotExistException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
