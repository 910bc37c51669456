/*
 * Forwards the scope identifier and the column-chooser flag to
 * ScopedColumnUsabilityUpdatedClientMessage. The third base argument is always true, so callers
 * cannot set it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectResouceTypeValueColumnsVisibilityUpdatedClientMessage : ScopedColumnUsabilityUpdatedClientMessage
    {
        public DirectResouceTypeValueColumnsVisibilityUpdatedClientMessage(Guid scopeId, bool isColumnInColumnChooser)
            : base(scopeId, isColumnInColumnChooser, true)
        {
        }
    }
}
