/*
 * Sealed scoped message with no data of its own beyond the ScopeId passed to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific
{
    public sealed class ExpandAllClientMessage : ScopedClientMessageBase
    {
        public ExpandAllClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
