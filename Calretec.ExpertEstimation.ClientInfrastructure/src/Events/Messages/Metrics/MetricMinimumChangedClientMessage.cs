/*
 * Message listing the metric ids whose minimum changed, as a read-only array set in the
 * constructor.
 */
using System;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics
{
    public class MetricMinimumChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedMetricIds { get; }

        public MetricMinimumChangedClientMessage(Guid[] updatedMetricIds)
        {
            UpdatedMetricIds = updatedMetricIds;
        }
    }
}
