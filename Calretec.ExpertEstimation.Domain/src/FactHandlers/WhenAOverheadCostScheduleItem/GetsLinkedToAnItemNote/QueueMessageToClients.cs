/*
 * Collects the note links from note-linked facts into one map keyed by overhead item id and queues
 * a single message carrying that map. Only the first fact queues the message. Later facts on the
 * same handler instance only add to the map object that was already handed to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.GetsLinkedToAnItemNote
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemNoteLinkedFact>
    {
        private bool _messageQueued = false;

        private readonly Dictionary<Guid, CostScheduleItemNoteDto> _addedItemNoteLinksByItemId =
            new Dictionary<Guid, CostScheduleItemNoteDto>();

        /// <summary>
        /// Queue a message to tell the clients about an item note that was linked.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {

        }

        public void Handle(OverheadCostScheduleItemNoteLinkedFact fact)
        {
            // Each item gets one entry, and a note id is added to its Notes only if it is absent.
            // For facts (A, n1), (A, n1), (B, n2) the map ends as A → [n1], B → [n2].
            if (!_addedItemNoteLinksByItemId.ContainsKey(fact.OverheadItemId))
                _addedItemNoteLinksByItemId.Add(fact.OverheadItemId, new CostScheduleItemNoteDto());

            if (!_addedItemNoteLinksByItemId[fact.OverheadItemId].Notes.Contains(fact.ItemNoteId))
                _addedItemNoteLinksByItemId[fact.OverheadItemId].Notes.Add(fact.ItemNoteId);

            if (_messageQueued) return;
            
            UnitOfWork.QueueMessage(new OverheadCostScheduleItemNotesLinkedMessage(fact.ProjectId, _addedItemNoteLinksByItemId));
            
            _messageQueued = true;
        }
    }
}
