/*
 * Carries a set of metric Guids in a get-only property; the array is stored as passed, not copied.
 */
using System;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics
{
    public class MetricNameChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedMetricIds { get; }

        public MetricNameChangedClientMessage(Guid[] updatedMetricIds)
        {
            UpdatedMetricIds = updatedMetricIds;
        }
    }
}
