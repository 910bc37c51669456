/*
 * Scoped message with no payload of its own beyond the ScopeId passed to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public class DeselectAllItemsClientMessage : ScopedClientMessageBase
    {
        public DeselectAllItemsClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
