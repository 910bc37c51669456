/*
 * Collects the item notes linked to each direct cost schedule item and sends them to clients in a
 * single queued message. The first fact handled by an instance queues a message built from the
 * per-item dictionary. Later facts handled by that instance only add to the dictionary and queue
 * nothing new.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.GetsLinkedToAnItemNote
{
    public class QueueMessageToClients: EventHandlerBase,IHandle<DirectCostScheduleItemNoteLinkedFact>
    {
        /// <summary>
        /// Becomes true once the message is queued and stays true for the life of this instance.
        /// </summary>
        private bool _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemNoteDto> _addedItemNoteLinksByItemId = new Dictionary<Guid, CostScheduleItemNoteDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemNoteLinkedFact fact)
        {
            // An item seen for the first time gets an empty note DTO to collect its note ids into.
            if (!_addedItemNoteLinksByItemId.ContainsKey(fact.DirectItemId))
            {
                _addedItemNoteLinksByItemId.Add(fact.DirectItemId, new CostScheduleItemNoteDto());
            }

            // A repeated link of the same note to the same item is skipped, so each note id
            // appears once per item.
            if (!_addedItemNoteLinksByItemId[fact.DirectItemId].Notes.Contains(fact.ItemNoteId))
            {
                _addedItemNoteLinksByItemId[fact.DirectItemId].Notes.Add(fact.ItemNoteId);
            }

            if (_messageQueued)
            {
                return;
            }

            // Passes the same dictionary field that later calls keep adding to. No separate
            // message is queued for those later calls.
            UnitOfWork.QueueMessage(new DirectCostScheduleItemNotesLinkedMessage(fact.ProjectId,
                _addedItemNoteLinksByItemId));
            _messageQueued = true;
        }
    }

}
