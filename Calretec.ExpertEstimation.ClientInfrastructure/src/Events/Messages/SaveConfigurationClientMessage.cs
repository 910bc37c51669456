/*
 * Sealed scoped message with no data of its own beyond the ScopeId passed to the base constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public sealed class SaveConfigurationClientMessage : ScopedClientMessageBase
    {
        public SaveConfigurationClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
