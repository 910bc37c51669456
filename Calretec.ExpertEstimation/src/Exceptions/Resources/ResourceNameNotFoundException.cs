using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.Resources
{
    /// <summary>
    /// Represents an errors that occur when a Resource Item cannot be found.
    /// </summary>
    public class ResourceNameNotFoundException : Exception
    {
        private const string MessageTemplate = "Resource with Name of {0} was not found.";

        /// <summary>
        /// Lookup by name. Use ResourceNotFoundException when searching by id.
        /// </summary>
        public ResourceNameNotFoundException(string resourceName)
            : base(MessageTemplate.FormatWith(resourceName))
        {
        }
    }
}
