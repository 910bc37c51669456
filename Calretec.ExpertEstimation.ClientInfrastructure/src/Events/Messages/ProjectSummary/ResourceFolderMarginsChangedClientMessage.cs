using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    /// <summary>
    /// When Any resource folder margins have changed
    /// </summary>
    public class ResourceFolderMarginsChangedClientMessage : ScopedClientMessageBase
    {
        /// <summary>
        /// Carries only the scope. Handlers reload every folder margin in it.
        /// </summary>
        public ResourceFolderMarginsChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
