/*
 * Turns a MetricsRemoved fact into a MetricsRemovedMessage for clients by translating each removed
 * metric to a DTO. The MessageQueueingEventHandler base works with the message this class creates.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;
using Calretec.ExpertEstimation.WebServices.Metrics;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsRemoved
{
    public class QueueMessageToClients : MessageQueueingEventHandler<MetricsRemoved, MetricsRemovedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        protected override MetricsRemovedMessage CreateMessage(MetricsRemoved fact)
        {
            // Each metric is translated with a null second argument, and ToArray materializes the
            // result, so the message holds a fixed array rather than a deferred query over
            // fact.Metrics.
            var removedMetrics = fact.Metrics.Select(m => MetricsDtoTranslation.ToDto(m, null)).ToArray();

            return new MetricsRemovedMessage(fact.ProjectId, removedMetrics);
        }
    }
}
