/*
 * Queues a single result-type message per handler instance and collects each metric's new result
 * type into the dictionary given to that message.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesResultType
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MetricResultTypeChanged>
    {
        bool _isQueued;
        /// <summary>
        /// Keyed by metric id, so each metric holds one entry.
        /// </summary>
        readonly Dictionary<Guid, MetricResultType> _updatedMetricResultTypeValueById = new Dictionary<Guid, MetricResultType>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricResultTypeChanged fact)
        {
            // Only the first fact creates and queues the message; later facts reuse its
            // dictionary.
            if (!_isQueued)
            {
                UnitOfWork.QueueMessage(new MetricResultTypeChangedMessage(fact.ProjectId, _updatedMetricResultTypeValueById));
                _isQueued = true;
            }

            // Last write wins when the same metric changes its result type more than once.
            _updatedMetricResultTypeValueById[fact.Metric.Id] = fact.Metric.ResultType;
        }
    }
}
