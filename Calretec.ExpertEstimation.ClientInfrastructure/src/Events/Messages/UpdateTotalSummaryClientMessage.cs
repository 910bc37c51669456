/*
 * Scoped message with no data of its own beyond the ScopeId passed to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class UpdateTotalSummaryClientMessage : ScopedClientMessageBase
    {
        public UpdateTotalSummaryClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
