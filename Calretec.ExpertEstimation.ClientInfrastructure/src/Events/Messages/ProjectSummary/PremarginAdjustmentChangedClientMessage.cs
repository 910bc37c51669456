/*
 * Signals a scoped pre-margin adjustment change and carries nothing but the scope Guid handed to
 * the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class PremarginAdjustmentChangedClientMessage : ScopedClientMessageBase
    {
        public PremarginAdjustmentChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
