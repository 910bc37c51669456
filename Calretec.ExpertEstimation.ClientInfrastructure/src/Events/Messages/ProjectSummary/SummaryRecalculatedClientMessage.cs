using DevExpress.Data.Filtering;
using System;
using System.Collections.Concurrent;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    /// <summary>
    /// When Recalculation is pressed on ProjectSummary to trigger a message telling
    /// the app to recalculate
    /// </summary>
    public class SummaryRecalculatedClientMessage : ScopedClientMessageBase
    {
        public SummaryRecalculatedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
