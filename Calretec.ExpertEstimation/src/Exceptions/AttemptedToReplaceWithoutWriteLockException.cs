using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when attempting to replace an item without a write lock.
    /// </summary>
    public abstract class AttemptedToReplaceWithoutWriteLockException : Exception
    {
        /// <summary>
        /// {0} takes a readable type name supplied by each concrete subclass, such as "Quotation
        /// Comparison".
        /// </summary>
        private const string MessageFormat = "Cannot replace {0} without GetForWrite.";

        /// <summary>
        /// Initializes a new instance of the <see cref="AttemptedToReplaceWithoutWriteLockException"/> class.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        protected AttemptedToReplaceWithoutWriteLockException(string typeName)
            : base(MessageFormat.FormatWith(typeName))
        { }
    }
}
