/*
 * Signals scoped margin changes, with no payload beyond the scope Guid given to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class MarginsChangedClientMessage : ScopedClientMessageBase
    {
        public MarginsChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
