using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Server.Infrastructure.Exceptions
{
    /// <summary>
    /// Thrown when a call needs the project of the current client context but the client has no
    /// project open.
    /// </summary>
    [Serializable]
    public class ProjectRequiredException : Exception
    {
        public ProjectRequiredException() : base("This operation requires an open project.")
        {
        }

        public ProjectRequiredException(string message) : base(message)
        {
        }

        public ProjectRequiredException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ProjectRequiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
