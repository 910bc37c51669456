/*
 * Collects the item notes unlinked from each direct cost schedule item and sends them to clients
 * in a single queued message. The first fact handled by an instance queues a message built from
 * the per-item dictionary. Later facts only add to the dictionary and queue nothing further.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.GetsUnLinkedToAnItemNote
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemNoteUnLinkedFact>
    {
        /// <summary>
        /// Becomes true after the first call queues the message, and stays true for this instance.
        /// </summary>
        private bool _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemNoteDto> _removedItemNoteLinksByItemId = new Dictionary<Guid, CostScheduleItemNoteDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemNoteUnLinkedFact fact)
        {
            // An item seen for the first time gets an empty note DTO to hold the note ids removed
            // from it.
            if (!_removedItemNoteLinksByItemId.ContainsKey(fact.DirectItemId))
            {
                _removedItemNoteLinksByItemId.Add(fact.DirectItemId, new CostScheduleItemNoteDto());
            }

            // Unlinking the same note from the same item twice records its id only once.
            if (!_removedItemNoteLinksByItemId[fact.DirectItemId].Notes.Contains(fact.ItemNoteId))
            {
                _removedItemNoteLinksByItemId[fact.DirectItemId].Notes.Add(fact.ItemNoteId);
            }

            if (_messageQueued)
            {
                return;
            }

            // Passes the dictionary field that later calls keep adding removed note ids to.
            UnitOfWork.QueueMessage(new DirectCostScheduleItemNotesUnLinkedMessage(fact.ProjectId, _removedItemNoteLinksByItemId));
            _messageQueued = true;
        }
    }
}
