/*
 * Gathers removed item note ids and queues a single ItemNoteRemovedMessage that holds the list.
 * Only the first fact queues the message.
 */
using Calretec.ExpertEstimation.Domain.Facts.ItemNotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ItemNotes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnItemNote.GetsRemoved
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ItemNoteRemovedFact>
    {
        /// <summary>
        /// Kept in order of first removal and handed to the queued message.
        /// </summary>
        private readonly IList<Guid> _removedItemNoteIds = new List<Guid>();

        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(ItemNoteRemovedFact fact)
        {
            // Contains scans the list linearly; it keeps each id only once.
            if (!_removedItemNoteIds.Contains(fact.RemovedNoteId))
            {
                _removedItemNoteIds.Add(fact.RemovedNoteId);
            }

            // Later facts only add their id to the list the queued message already holds.
            if (_messageQueued)
            {
                return;
            }

            UnitOfWork.QueueMessage(new ItemNoteRemovedMessage(fact.ProjectId, _removedItemNoteIds));
            _messageQueued = true;
        }
    }
}
