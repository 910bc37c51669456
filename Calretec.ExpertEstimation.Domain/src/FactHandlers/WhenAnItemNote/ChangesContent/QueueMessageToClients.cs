/*
 * Collects updated note contents by note id and queues one ItemNoteContentsUpdatedMessage that
 * holds the dictionary. Only the first fact a handler instance sees queues a message.
 */
using Calretec.ExpertEstimation.Domain.Facts.ItemNotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ItemNotes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnItemNote.ChangesContent
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ItemNoteContentUpdatedFact>
    {
        /// <summary>
        /// The same instance is handed to the queued message.
        /// </summary>
        private readonly Dictionary<Guid, string> _newItemNoteContentsById = new Dictionary<Guid, string>();

        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(ItemNoteContentUpdatedFact fact)
        {
            // An id that is already present keeps its first recorded content; later facts for that
            // id add nothing.
            if (!_newItemNoteContentsById.ContainsKey(fact.UpdatedItemNote.Id))
            {
                _newItemNoteContentsById.Add(fact.UpdatedItemNote.Id, fact.UpdatedItemNote.Content);
            }

            // After the first fact, the message is already queued with this dictionary, so only
            // the entry above is needed.
            if (_messageQueued)
            {
                return;
            }

            UnitOfWork.QueueMessage(new ItemNoteContentsUpdatedMessage(fact.ProjectId, _newItemNoteContentsById));
            _messageQueued = true;
        }
    }
}
