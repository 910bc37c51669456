/*
 * Sealed scoped message with no fields; only scopeId, which it passes to the base class, travels
 * with it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixItemUsageTree
{
    public sealed class RefreshDataClientMessage : ScopedClientMessageBase
    {
        public RefreshDataClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
