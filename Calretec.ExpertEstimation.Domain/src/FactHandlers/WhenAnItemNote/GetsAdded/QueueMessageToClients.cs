/*
 * Converts each newly added item note to an ItemNoteDto through the injected domain service and
 * queues one ItemNoteAddedMessage with all new notes by id. The message is queued on the first
 * fact, once that fact's entry has been added.
 */
using Calretec.ExpertEstimation.Domain.Facts.ItemNotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.WebServices.Messages.ItemNotes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnItemNote.GetsAdded
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ItemNoteAddedFact>
    {
        /// <summary>
        /// Used only for the DTO conversion below.
        /// </summary>
        private readonly IItemNotesDtoDomainService _itemNotesDtoDomainService;
        private readonly Dictionary<Guid, ItemNoteDto> _newItemNotesById = new Dictionary<Guid, ItemNoteDto>();

        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IItemNotesDtoDomainService itemNotesDtoDomainService) : base(unitOfWork)
        {
            _itemNotesDtoDomainService = itemNotesDtoDomainService;
        }

        public void Handle(ItemNoteAddedFact fact)
        {
            // Conversion runs only for unseen ids, so a repeated fact for the same note makes no
            // second service call and keeps the first DTO.
            if (!_newItemNotesById.ContainsKey(fact.NewItemNote.Id))
            {
                _newItemNotesById.Add(fact.NewItemNote.Id, _itemNotesDtoDomainService.ConvertToDto(fact.NewItemNote));
            }

            // Later facts only add entries to the dictionary already held by the queued message.
            if (_messageQueued)
            {
                return;
            }

            UnitOfWork.QueueMessage(new ItemNoteAddedMessage(fact.ProjectId, _newItemNotesById));
            _messageQueued = true;
        }
    }
}
