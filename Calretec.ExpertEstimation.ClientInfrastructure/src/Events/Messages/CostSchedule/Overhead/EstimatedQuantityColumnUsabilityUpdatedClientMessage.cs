using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    /// <summary>
    /// Says whether the estimated quantity column of a cost schedule (scope) is offered in the column chooser
    /// and whether it can be edited.
    /// </summary>
    public class EstimatedQuantityColumnUsabilityUpdatedClientMessage : ScopedColumnUsabilityUpdatedClientMessage
    {
        public EstimatedQuantityColumnUsabilityUpdatedClientMessage(Guid scopeId, bool isColumnInColumnChooser, bool isColumnReadOnly)
            : base(scopeId, isColumnInColumnChooser, isColumnReadOnly)
        {
        }
    }
}
