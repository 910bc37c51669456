/*
 * Defines an exception derived from NotSupportedException, so handlers catching
 * NotSupportedException also catch it; each constructor only passes its arguments to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Infrastructure.Exceptions
{
    [Serializable]
    public class NotYetImplementedException : NotSupportedException
    {
        public NotYetImplementedException()
        {
        }

        public NotYetImplementedException(string message)
            : base(message)
        {
        }

        public NotYetImplementedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that rebuilds the exception from SerializationInfo, matching
        /// the [Serializable] attribute.
        /// </summary>
        protected NotYetImplementedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
