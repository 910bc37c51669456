/*
 * Signals that summary values changed in a scope, carrying only the scope Guid given to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class ProjectSummaryValuesChangedClientMessage : ScopedClientMessageBase
    {
        public ProjectSummaryValuesChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
