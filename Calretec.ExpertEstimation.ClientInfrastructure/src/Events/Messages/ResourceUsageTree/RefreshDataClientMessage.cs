/*
 * Scoped client message adding nothing beyond the scope id given to ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceUsageTree
{
    public class RefreshDataClientMessage : ScopedClientMessageBase
    {
        public RefreshDataClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
