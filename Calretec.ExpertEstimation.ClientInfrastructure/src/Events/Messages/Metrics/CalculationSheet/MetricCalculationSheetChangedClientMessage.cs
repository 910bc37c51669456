/*
 * Message naming the metric whose calculation sheet changed, as a read-only id set by the
 * constructor.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet
{
    public class MetricCalculationSheetChangedClientMessage : ClientMessageBase
    {
        public Guid MetricId { get; }

        public MetricCalculationSheetChangedClientMessage(Guid metricId)
        {
            MetricId = metricId;
        }
    }
}
