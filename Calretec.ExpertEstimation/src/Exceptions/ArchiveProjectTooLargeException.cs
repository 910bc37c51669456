using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Represents an error that occurred when attempting to store a Project Archive as it was too large
    /// </summary>
    public class ArchiveProjectTooLargeException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveProjectTooLargeException"/> class.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public ArchiveProjectTooLargeException(Guid projectId)
            : base(string.Format("Project Archive is not able to be created as it is too large to be stored. (ProjectId: {0})", projectId))
        {
        }
    }
}
