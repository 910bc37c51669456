/*
 * Carries a scope Guid for the base and an IsVisible flag for the project total rate column, set
 * once.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class ProjectTotalRateColumnVisibilityChangedScopedClientMessage : ScopedClientMessageBase
    {
        public bool IsVisible { get; }

        public ProjectTotalRateColumnVisibilityChangedScopedClientMessage(Guid scopeId, bool isVisible) : base(scopeId)
        {
            IsVisible = isVisible;
        }
    }
}
