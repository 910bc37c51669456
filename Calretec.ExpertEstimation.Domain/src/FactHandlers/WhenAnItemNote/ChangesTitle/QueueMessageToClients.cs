/*
 * Collects updated note titles by note id and queues one ItemNoteTitlesUpdatedMessage that holds
 * the dictionary. Only the first fact a handler instance sees queues a message.
 */
using Calretec.ExpertEstimation.Domain.Facts.ItemNotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ItemNotes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnItemNote.ChangesTitle
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ItemNoteTitleUpdatedFact>
    {
        /// <summary>
        /// The same instance is handed to the queued message.
        /// </summary>
        private readonly Dictionary<Guid, string> _newItemNoteTitlesById = new Dictionary<Guid, string>();

        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(ItemNoteTitleUpdatedFact fact)
        {
            // An id that is already present keeps its first recorded title; later facts for that
            // id add nothing.
            if (!_newItemNoteTitlesById.ContainsKey(fact.UpdatedItemNote.Id))
            {
                _newItemNoteTitlesById.Add(fact.UpdatedItemNote.Id, fact.UpdatedItemNote.Title);
            }

            // Once the message is queued, later facts only add dictionary entries.
            if (_messageQueued)
            {
                return;
            }

            UnitOfWork.QueueMessage(new ItemNoteTitlesUpdatedMessage(fact.ProjectId, _newItemNoteTitlesById));
            _messageQueued = true;
        }
    }
}
