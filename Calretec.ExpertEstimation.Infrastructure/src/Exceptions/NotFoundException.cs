using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Infrastructure.Exceptions
{
    /// <summary>
    /// Raised when no item of the given type has the given id.
    /// </summary>
    [Serializable]
    public class NotFoundException : Exception
    {
        public NotFoundException(Type type, Guid id)
            : base($"{type.Name} with Id of {id} was not found.")
        {
        }

        protected NotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
