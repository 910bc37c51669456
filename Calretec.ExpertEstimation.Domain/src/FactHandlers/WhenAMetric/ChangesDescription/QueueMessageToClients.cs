/*
 * Queues one description-change message per handler instance and collects each changed description
 * into the dictionary handed to that message.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesDescription
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MetricDescriptionChanged>
    {
        private bool _isQueued;
        /// <summary>
        /// Keyed by metric id; a later change of the same metric overwrites the earlier one, so "a"
        /// then "b" leaves "b".
        /// </summary>
        private readonly Dictionary<Guid, string> _updatedMetricDescriptionValueById = new Dictionary<Guid, string>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricDescriptionChanged fact)
        {
            // Only the first fact queues a message; later facts just add to the same dictionary
            // instance.
            if (!_isQueued)
            {
                UnitOfWork.QueueMessage(new MetricDescriptionChangedMessage(fact.ProjectId, _updatedMetricDescriptionValueById));
                _isQueued = true;
            }

            // Written after queueing, so even the first fact's entry goes in after the message was
            // created.
            _updatedMetricDescriptionValueById[fact.Metric.Id] = fact.Metric.Description;
        }
    }
}
