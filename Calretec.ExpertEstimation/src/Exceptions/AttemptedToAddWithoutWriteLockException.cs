using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when attempting to add an item without a write lock.
    /// </summary>
    public abstract class AttemptedToAddWithoutWriteLockException : Exception
    {
        /// <summary>
        /// {0} takes a readable type name supplied by each concrete subclass.
        /// </summary>
        private const string MessageFormat = "Cannot add {0} without GetForWrite.";

        /// <summary>
        /// Initializes a new instance of the <see cref="AttemptedToAddWithoutWriteLockException"/> class.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        protected AttemptedToAddWithoutWriteLockException(string typeName)
            : base(MessageFormat.FormatWith(typeName))
        { }
    }
}
