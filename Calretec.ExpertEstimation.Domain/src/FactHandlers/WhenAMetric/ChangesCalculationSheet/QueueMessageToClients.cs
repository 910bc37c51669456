/*
 * Turns a metric's calculation-sheet change into a client message. The base handler calls
 * CreateMessage with each fact; the message carries the project id, the metric id and the
 * translated calculation sheet.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesCalculationSheet
{
    public class QueueMessageToClients : MessageQueueingEventHandler<MetricCalculationSheetChanged, MetricCalculationSheetChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        { }

        protected override MetricCalculationSheetChangedMessage CreateMessage(MetricCalculationSheetChanged fact)
        {
            // Only the calculation sheet is translated, not the whole metric.
            return new MetricCalculationSheetChangedMessage(fact.ProjectId, fact.Metric.Id, MetricsDtoTranslation.ToDto(fact.Metric.CalculationSheet, null));
        }
    }
}
