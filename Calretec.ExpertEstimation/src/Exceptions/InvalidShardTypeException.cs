using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// The exception thrown when a shard object of an unexpected type is encountered.
    /// </summary>
    public sealed class InvalidShardTypeException : Exception
    {
        /// <summary>
        /// {0} is the type found and {1} is the type expected. Both are passed as strings, not as
        /// Type objects.
        /// </summary>
        private const string MessageFormat = "Object of type {0} was not expected. Expected type is {1}.";

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidShardTypeException"/> class.
        /// </summary>
        /// <param name="shardType">The type of the shard discovered.</param>
        /// <param name="expectedShardType">The expected type of the shard.</param>
        public InvalidShardTypeException(string shardType, string expectedShardType)
            : base(MessageFormat.FormatWith(shardType, expectedShardType))
        {
        }
    }
}
