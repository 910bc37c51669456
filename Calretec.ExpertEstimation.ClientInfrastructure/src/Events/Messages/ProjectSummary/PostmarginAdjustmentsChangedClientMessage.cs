/*
 * Signals scoped post-margin adjustment changes; its only data is the scope Guid passed to the
 * base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class PostmarginAdjustmentsChangedClientMessage : ScopedClientMessageBase
    {
        public PostmarginAdjustmentsChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
