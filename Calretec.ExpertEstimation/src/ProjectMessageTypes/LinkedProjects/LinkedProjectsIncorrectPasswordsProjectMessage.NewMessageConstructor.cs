using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.LinkedProjects
{
    public partial class LinkedProjectsIncorrectPasswordsProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public LinkedProjectsIncorrectPasswordsProjectMessage()
            : base(ProjectMessageSource.LinkedProjects, ProjectMessageViewAction.None, ProjectMessageTypeResources.LinkedProjectsIncorrectPasswords, null, Guid.Empty)
        {

        }
    }
}
