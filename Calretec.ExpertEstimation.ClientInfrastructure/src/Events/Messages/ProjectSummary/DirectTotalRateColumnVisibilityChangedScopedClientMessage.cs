/*
 * Carries a scope Guid, forwarded to the base, and one IsVisible flag, fixed at construction, for
 * a column visibility change.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class DirectTotalRateColumnVisibilityChangedScopedClientMessage : ScopedClientMessageBase
    {
        public bool IsVisible { get; }

        public DirectTotalRateColumnVisibilityChangedScopedClientMessage(Guid scopeId, bool isVisible) : base(scopeId)
        {
            IsVisible = isVisible;
        }
    }
}
