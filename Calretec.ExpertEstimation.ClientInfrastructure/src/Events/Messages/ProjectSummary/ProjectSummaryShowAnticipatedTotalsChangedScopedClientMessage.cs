/*
 * Carries a scope Guid, forwarded to the base, and an IsShown flag for anticipated totals, fixed
 * once the message is constructed.
 */
using System;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class ProjectSummaryShowAnticipatedTotalsChangedScopedClientMessage : ScopedClientMessageBase
    {
        public bool IsShown { get; }

        public ProjectSummaryShowAnticipatedTotalsChangedScopedClientMessage(Guid scopeId, bool isShown) : base(scopeId)
        {
            IsShown = isShown;
        }
    }
}
