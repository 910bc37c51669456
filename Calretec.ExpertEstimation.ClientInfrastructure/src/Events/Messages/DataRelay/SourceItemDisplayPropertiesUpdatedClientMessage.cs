/*
 * Scoped message with no fields of its own; the constructor only forwards scopeId to the scoped
 * base class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.DataRelay
{
    public class SourceItemDisplayPropertiesUpdatedClientMessage : ScopedClientMessageBase
    {
        public SourceItemDisplayPropertiesUpdatedClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
