/*
 * Message listing the metric ids whose description changed, as a read-only array set in the
 * constructor.
 */
using System;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics
{
    public class MetricDescriptionChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedMetricIds { get; }

        public MetricDescriptionChangedClientMessage(Guid[] updatedMetricIds)
        {
            UpdatedMetricIds = updatedMetricIds;
        }
    }
}
