/*
 * Signals within a scope that the dirty state of the report options changed; only the scope Guid
 * is carried.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Reports
{
    public class ReportOptionsIsDirtyChangedClientMessage : ScopedClientMessageBase
    {

        public ReportOptionsIsDirtyChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
