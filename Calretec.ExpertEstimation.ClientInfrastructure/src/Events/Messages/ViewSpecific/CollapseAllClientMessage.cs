/*
 * Sealed scoped message with no data of its own beyond the ScopeId passed to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific
{
    public sealed class CollapseAllClientMessage : ScopedClientMessageBase
    {
        public CollapseAllClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
