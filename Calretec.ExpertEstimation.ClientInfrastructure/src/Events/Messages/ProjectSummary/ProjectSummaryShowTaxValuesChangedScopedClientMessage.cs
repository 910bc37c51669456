/*
 * Pairs a scope Guid, passed to the base, with an IsShown flag for tax values that cannot change
 * after construction.
 */
using System;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class ProjectSummaryShowTaxValuesChangedScopedClientMessage : ScopedClientMessageBase
    {
        public bool IsShown { get; }

        public ProjectSummaryShowTaxValuesChangedScopedClientMessage(Guid scopeId, bool isShown) : base(scopeId)
        {
            IsShown = isShown;
        }
    }
}
