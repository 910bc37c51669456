/*
 * Signals a scoped refresh request and forwards only the scope Guid to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class DataRefreshRequiredClientMessage : ScopedClientMessageBase
    {
        public DataRefreshRequiredClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
