/*
 * Turns a set of reinserted metrics into one client message that carries all of them, unlike the
 * paste handler, which sends one message per metric.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsReinserted
{
    public class QueueMessageToClients : MessageQueueingEventHandler<MetricsReinserted, MetricsReinsertedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        protected override MetricsReinsertedMessage CreateMessage(MetricsReinserted fact)
        {
            // Select is deferred: ToDto runs only when the sequence is enumerated, and again on
            // each enumeration.
            var metrics = fact.Metrics.Select(sc => MetricsDtoTranslation.ToDto(sc, null));
            return new MetricsReinsertedMessage(fact.ProjectId, metrics);
        }
    }
}
