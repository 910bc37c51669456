/*
 * Collects the unlinked notes from note-unlinked facts into one map keyed by overhead item id,
 * each entry listing note ids, and queues a single unlinked message carrying that map. Only the
 * first fact queues the message. Later facts on the same handler instance add to the same
 * dictionary object already handed to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.GetsUnlinkedToAnItemNote
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemNoteUnLinkedFact>
    {
        private bool _messageQueued = false;

        private readonly Dictionary<Guid, CostScheduleItemNoteDto> _addedItemNoteLinksByItemId =
            new Dictionary<Guid, CostScheduleItemNoteDto>();

        /// <summary>
        /// Queue a message to tell the clients about an item note that was removed.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {

        }

        public void Handle(OverheadCostScheduleItemNoteUnLinkedFact fact)
        {
            if (!_addedItemNoteLinksByItemId.ContainsKey(fact.OverheadItemId))
                _addedItemNoteLinksByItemId.Add(fact.OverheadItemId, new CostScheduleItemNoteDto());

            // Duplicate facts for the same item and note leave one id in the list, so unlinking
            // note n1 from item A twice still yields A → [n1].
            if (!_addedItemNoteLinksByItemId[fact.OverheadItemId].Notes.Contains(fact.ItemNoteId))
                _addedItemNoteLinksByItemId[fact.OverheadItemId].Notes.Add(fact.ItemNoteId);

            if (_messageQueued) return;
            
            UnitOfWork.QueueMessage(new OverheadCostScheduleItemNotesUnLinkedMessage(fact.ProjectId, _addedItemNoteLinksByItemId));

            _messageQueued = true;
        }
    }
}
