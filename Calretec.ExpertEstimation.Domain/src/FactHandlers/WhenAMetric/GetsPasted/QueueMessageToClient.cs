/*
 * Sends one client message per pasted metric, whether the fact reports one metric or many. Both
 * Handle overloads funnel into QueueMessages, so the two paste facts behave alike.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsPasted
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<MetricPasted>, IHandle<MetricsPasted>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        { }

        public void Handle(MetricPasted fact)
        {
            // Wraps the single metric in a one-element array so it takes the same path as a
            // multi-metric paste.
            QueueMessages(new IMetricDomainModel[] { fact.Metric }, fact.ProjectId);
        }

        public void Handle(MetricsPasted fact)
        {
            QueueMessages(fact.Metrics, fact.ProjectId);
        }

        /// <summary>
        /// Pasting three metrics queues three separate messages; an empty sequence queues none.
        /// </summary>
        private void QueueMessages(IEnumerable<IMetricDomainModel> models, Guid projectId)
        {
            foreach (var model in models)
            {
                UnitOfWork.QueueMessage(new MetricPastedMessage(projectId, MetricsDtoTranslation.ToDto(model, null)));
            }
        }
    }
}
