/*
 * Records the item state of each overhead cost schedule item whose item state changes, and queues
 * one item-states-changed message on the first fact this handler instance receives. The message is
 * given the handler's dictionary instance, and each fact, the first included, then writes into
 * that instance. The message carries the first fact's project Id, whatever project later facts
 * name.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemState
{
    public class QueueItemStatesChangedMessageToClients : EventHandlerBase,
                                                          IHandle<OverheadCostScheduleItemItemStateChanged>
    {
        private bool                                          _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemState> _itemStatesById = new Dictionary<Guid, CostScheduleItemState>();

        public QueueItemStatesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemStateChanged fact)
        {
            // Queue the message the first time
            if (!_messageQueued)
            {
                // Queued before the first entry is added, so the assigned dictionary is empty
                // here; the flag below stops a second message for later facts.
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemItemStatesChangedMessage(fact.ProjectId)
                                        {
                                            ItemStatesById = _itemStatesById
                                        });
                _messageQueued = true;
            }

            // Indexer assignment, not Add, so a duplicate item Id replaces the earlier state
            // instead of throwing.
            _itemStatesById[fact.Item.Id] = fact.Item.ItemState;
        }
    }
}
