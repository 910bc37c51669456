using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Locking
{
    /// <summary>
    /// Occurs when an entity is locked while trying to perform an operation on the entity.
    /// </summary>
    /// <remarks>
    /// This is intended to signal a concurrency problem in the application.
    /// </remarks>
    [Serializable]
    public class EntityLockedException : Exception
    {
        public EntityLockedException()
        {
        }

        public EntityLockedException(string message) : base(message)
        {
        }

        public EntityLockedException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Lets the [Serializable] exception be rebuilt on deserialization. The runtime looks up
        /// this constructor, and deserializing would fail without it.
        /// </summary>
        protected EntityLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
