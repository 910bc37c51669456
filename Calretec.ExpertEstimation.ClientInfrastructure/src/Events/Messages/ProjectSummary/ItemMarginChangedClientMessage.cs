/*
 * Signals a scoped item margin change and forwards only the scope Guid to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class ItemMarginChangedClientMessage : ScopedClientMessageBase
    {
        public ItemMarginChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
