/*
 * Carries metric Guids for a result change; the array is stored as passed, so edits by the sender
 * show through.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics
{
    public class MetricResultChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedMetricIds { get; }

        public MetricResultChangedClientMessage(Guid[] updatedMetricIds)
        {
            UpdatedMetricIds = updatedMetricIds;
        }
    }
}
