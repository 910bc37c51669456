using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.Resources
{
    /// <summary>
    /// Represents errors that occur when a ResourceFolder Item cannot be found.
    /// </summary>
    public class ResourceFolderNotFoundException : Exception
    {
        private const string MessageTemplate = "Resource Folder with Id of {0} was not found.";

        /// <summary>
        /// The parameter is named resourceId but holds the id of the folder that was not found.
        /// </summary>
        public ResourceFolderNotFoundException(Guid resourceId)
            : base(MessageTemplate.FormatWith(resourceId))
        {
        }
    }
}
