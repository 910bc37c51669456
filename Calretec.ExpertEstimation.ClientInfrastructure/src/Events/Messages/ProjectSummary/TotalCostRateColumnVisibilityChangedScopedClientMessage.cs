/*
 * Carries a scope Guid, passed to the base, and an IsVisible flag for the total cost rate column.
 */
using System;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class TotalCostRateColumnVisibilityChangedScopedClientMessage : ScopedClientMessageBase
    {
        public bool IsVisible { get; }

        public TotalCostRateColumnVisibilityChangedScopedClientMessage(Guid scopeId, bool isVisible) : base(scopeId)
        {
            IsVisible = isVisible;
        }
    }
}
