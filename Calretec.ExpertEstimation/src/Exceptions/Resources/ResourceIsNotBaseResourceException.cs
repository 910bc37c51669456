using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.Resources
{
    /// <summary>
    /// Represents an exception that occurs when a Resource is not a Base Resource.
    /// </summary>
    public class ResourceIsNotBaseResourceException : Exception
    {
        private const string MessageTemplate = "Resource with Name of {0} is not a Base Resource.";

        /// <summary>
        /// Identifies the resource by name, not by id, so the message is readable to the user.
        /// </summary>
        public ResourceIsNotBaseResourceException(string resourceName)
            : base(MessageTemplate.FormatWith(resourceName))
        {
        }
    }
}
