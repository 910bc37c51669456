using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.Resources
{
    /// <summary>
    /// Represents an exception that occurs when the name of the Resource exists in the Project.
    /// </summary>
    public class ResourceNameAlreadyExistsInProjectException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Resource name '{0}' already exists within the project.";

        /// <summary>
        /// Marked IAmAnExpertEstimationException, unlike its sibling resource exceptions. The name
        /// is quoted in the message.
        /// </summary>
        public ResourceNameAlreadyExistsInProjectException(string resourceName)
            : base(MessageTemplate.FormatWith(resourceName))
        {
        }
    }
}
