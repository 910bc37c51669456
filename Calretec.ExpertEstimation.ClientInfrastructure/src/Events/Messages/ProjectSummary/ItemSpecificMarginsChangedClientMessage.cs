using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    /// <summary>
    /// When Any Specific Margins Have Been Changed
    /// </summary>
    public class ItemSpecificMarginsChangedClientMessage : ScopedClientMessageBase
    {
        public ItemSpecificMarginsChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
