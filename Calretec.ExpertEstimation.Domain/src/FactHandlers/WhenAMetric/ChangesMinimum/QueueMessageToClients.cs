/*
 * Queues a single minimum-change message per handler instance and collects each metric's new
 * minimum into the dictionary given to that message.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesMinimum
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MetricMinimumChanged>
    {
        bool _isQueued;
        /// <summary>
        /// Nullable values let a cleared minimum be stored as null.
        /// </summary>
        readonly Dictionary<Guid, decimal?> _updatedMetricMinimumValueById = new Dictionary<Guid, decimal?>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricMinimumChanged fact)
        {
            // Only the first fact creates and queues the message; later facts reuse its
            // dictionary.
            if (!_isQueued)
            {
                UnitOfWork.QueueMessage(new MetricMinimumChangedMessage(fact.ProjectId, _updatedMetricMinimumValueById));
                _isQueued = true;
            }

            // Last write wins: two changes to one metric, 3 then 5, leave 5.
            _updatedMetricMinimumValueById[fact.Metric.Id] = fact.Metric.Minimum;
        }
    }
}
