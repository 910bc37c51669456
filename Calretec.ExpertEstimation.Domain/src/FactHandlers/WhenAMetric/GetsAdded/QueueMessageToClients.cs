/*
 * Turns each added metric into a client message holding the project id and the metric's translated
 * form.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsAdded
{
    public class QueueMessageToClients : MessageQueueingEventHandler<MetricAdded, MetricAddedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        { }

        protected override MetricAddedMessage CreateMessage(MetricAdded fact)
        {
            // CreateMessage is called by the base handler with the fact.
            return new MetricAddedMessage(fact.ProjectId, MetricsDtoTranslation.ToDto(fact.Metric, null));
        }
    }
}
