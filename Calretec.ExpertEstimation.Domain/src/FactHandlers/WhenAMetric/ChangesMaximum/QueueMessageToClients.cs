/*
 * Queues a single maximum-change message per handler instance and collects each metric's new
 * maximum into the dictionary given to that message.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesMaximum
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MetricMaximumChanged>
    {
        bool _isQueued;
        /// <summary>
        /// Values are nullable, so a metric whose maximum is cleared is stored as null.
        /// </summary>
        readonly Dictionary<Guid, decimal?> _updatedMetricMaximumValueById = new Dictionary<Guid, decimal?>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricMaximumChanged fact)
        {
            // Only the first fact creates and queues the message; later facts reuse its
            // dictionary.
            if (!_isQueued)
            {
                UnitOfWork.QueueMessage(new MetricMaximumChangedMessage(fact.ProjectId, _updatedMetricMaximumValueById));
                _isQueued = true;
            }

            // Last write wins: two changes to one metric, 10 then 12, leave 12.
            _updatedMetricMaximumValueById[fact.Metric.Id] = fact.Metric.Maximum;
        }
    }
}
