using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    /// <summary>
    /// Scoped. Sent after cost estimate lines were added or removed, so the estimate can number,
    /// select and calculate its lines again.
    /// </summary>
    public class LineCountRelatedOperationCompletedClientMessage : ScopedClientMessageBase
    {
        public LineCountRelatedOperationCompletedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
