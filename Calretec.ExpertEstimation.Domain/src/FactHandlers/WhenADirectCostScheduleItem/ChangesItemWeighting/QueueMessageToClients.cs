/*
 * Batches changes to the weighting of direct cost schedule items into one client message per
 * handler instance. The first weighting-changed fact queues the message, passing it this handler's
 * dictionary. Each fact then records its item's new weighting there, keyed by item id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemWeighting
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<DirectCostScheduleItemItemWeightingChanged>, IHandleFacts
    {
        private bool _messageQueued;
        /// <summary>
        /// A repeated change for the same item overwrites its earlier weighting, so the dictionary
        /// holds at most one entry per item.
        /// </summary>
        private readonly Dictionary<Guid, CostScheduleItemWeighting> _itemWeightingsById = new Dictionary<Guid, CostScheduleItemWeighting>();
        public QueueMessageToClients(IUnitOfWork unitOfWork)
           : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemItemWeightingChanged fact)
        {
            if (!_messageQueued)
            {
                // Queued only once; the dictionary given here keeps receiving entries from this
                // and later facts.
                UnitOfWork.QueueMessage(new DirectCostScheduleItemItemWeightingsChangedMessage(fact.ProjectId){ItemWeightingsByItemId = _itemWeightingsById});
                _messageQueued = true;
            }

            _itemWeightingsById[fact.Item.Id] = fact.Item.ItemWeighting;
        }
    }
}
