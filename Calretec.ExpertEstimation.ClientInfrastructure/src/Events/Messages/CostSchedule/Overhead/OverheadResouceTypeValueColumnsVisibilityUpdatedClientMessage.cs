/*
 * Forwards the scope identifier and the column-chooser flag to
 * ScopedColumnUsabilityUpdatedClientMessage. The third base argument is fixed to true for every
 * instance.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadResouceTypeValueColumnsVisibilityUpdatedClientMessage : ScopedColumnUsabilityUpdatedClientMessage
    {
        public OverheadResouceTypeValueColumnsVisibilityUpdatedClientMessage(Guid scopeId, bool isColumnInColumnChooser)
            : base(scopeId, isColumnInColumnChooser, true)
        {
        }
    }
}
