/*
 * Batches subcontractor item quoted-rate changes into one client message per handler instance. The
 * first fact queues the message with the project, comparison and subcontractor ids from that fact
 * and a dictionary that is still empty. Every fact then writes its item's QuotedRate into that
 * dictionary by item id, and a later fact for the same item overwrites the earlier rate.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.ChangesQuotersRate
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorItemQuotersRateChanged>
    {
        /// <summary>
        /// Stays true once the message is queued, so later facts only add rates and queue nothing.
        /// </summary>
        private bool _messageQueued;
        private Dictionary<Guid, decimal?> _subcontractorItemRatesByItemId = new Dictionary<Guid, decimal?>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorItemQuotersRateChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new SubcontractorItemQuotersRateChangedMessage(
                     fact.ProjectId,
                     fact.SubcontractorComparisonId,
                     fact.SubcontractorId,
                     _subcontractorItemRatesByItemId));

                _messageQueued = true;
            }
            
            _subcontractorItemRatesByItemId[fact.SubcontractorItem.Id] = fact.SubcontractorItem.QuotedRate;
        }
    }
}
