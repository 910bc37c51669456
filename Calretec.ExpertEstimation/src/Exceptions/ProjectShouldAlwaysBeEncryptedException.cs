using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// This exception is thrown when a Project type is saved as unencrypted.
    /// </summary>
    public class ProjectShouldAlwaysBeEncryptedException : Exception
    {
        /// <summary>
        /// Has no parameters because the message is fixed and aimed at the user.
        /// </summary>
        public ProjectShouldAlwaysBeEncryptedException()
            : base("Project export files should always be encrypted. Contact Technical Support for assistance.")
        {
        }
    }
}
