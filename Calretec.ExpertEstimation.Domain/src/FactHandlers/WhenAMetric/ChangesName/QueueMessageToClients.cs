/*
 * Queues a single name-change message per handler instance and collects each renamed metric's name
 * into the dictionary given to that message.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesName
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MetricNameChanged>
    {
        bool _isQueued;
        readonly Dictionary<Guid, string> _metricNamesById = new Dictionary<Guid, string>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricNameChanged fact)
        {
            // Only the first fact creates and queues the message; later facts reuse its
            // dictionary.
            if (!_isQueued)
            {
                UnitOfWork.QueueMessage(new MetricNameChangedMessage(fact.ProjectId, _metricNamesById));
                _isQueued = true;
            }
            // A metric renamed twice keeps only its latest name in the dictionary.
            _metricNamesById[fact.Metric.Id] = fact.Metric.Name;
        }
    }
}
