/*
 * Message listing the metric ids whose maximum changed, as a read-only array set in the
 * constructor.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics
{
    public class MetricMaximumChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedMetricIds { get; }

        public MetricMaximumChangedClientMessage(Guid[] updatedMetricIds)
        {
            UpdatedMetricIds = updatedMetricIds;
        }
    }
}
