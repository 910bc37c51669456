using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.Resources
{
    /// <summary>
    /// Represents errors that occur when a Resource Item cannot be found.
    /// </summary>
    public class ResourceNotFoundException : Exception
    {
        private const string MessageTemplate = "Resource with Id of {0} was not found.";

        /// <summary>
        /// Lookup by id. Use ResourceNameNotFoundException when searching by name.
        /// </summary>
        public ResourceNotFoundException(Guid resourceId)
            : base(MessageTemplate.FormatWith(resourceId))
        {
        }
    }
}
