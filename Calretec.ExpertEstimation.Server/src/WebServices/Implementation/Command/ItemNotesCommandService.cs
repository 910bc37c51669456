/*
 * Turns item-note requests into calls on the creation, deletion and update domain services, each
 * run through the base class's ExecuteWork. Every call takes the project from the current context.
 * The username is added only for creation and the two updates, not for removal or re-insertion.
 * Where a domain call's result is used (the created or removed note, the batch removal result, the
 * re-inserted note's id), it is placed in the response. The title and content updates return empty
 * responses.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ItemNotesCommandService : CommandServiceBase, IItemNotesCommandService
    {
        /// <summary>
        /// Source of ProjectId for every call, and of Username for creation and updates.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IItemNotesCreationDomainService _itemNotesCreationDomainService;
        private readonly IItemNotesDeletionDomainService _itemNotesDeletionDomainService;
        private readonly IItemNotesUpdateDomainService _itemNoteUpdateDomainService;

        public ItemNotesCommandService(
            Func<IUnitOfWork> unitOfWorkFactory,
            ILockManager lockManager,
            ICurrentContext currentContext,
            IItemNotesCreationDomainService itemNotesCreationDomainService,
            IItemNotesDeletionDomainService itemNotesDeletionDomainService,
            IItemNotesUpdateDomainService itemNoteUpdateDomainService) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _itemNotesCreationDomainService = itemNotesCreationDomainService;
            _itemNotesDeletionDomainService = itemNotesDeletionDomainService;
            _itemNoteUpdateDomainService = itemNoteUpdateDomainService;
        }

        /// <summary>
        /// The nested CreateItemNoteRequest is unpacked into title, content and priority. A null
        /// nested request throws NullReferenceException only when ExecuteWork runs the delegate,
        /// not before.
        /// </summary>
        public AddItemNoteResponse AddItemNote(AddItemNoteRequest request)
        {

            return new AddItemNoteResponse
            {
                ItemNote = ExecuteWork(() => _itemNotesCreationDomainService.CreateItemNote(
                    _currentContext.ProjectId,
                    request.CreateItemNoteRequest.Title,
                    request.CreateItemNoteRequest.Content,
                    request.CreateItemNoteRequest.Priority,
                    _currentContext.Username)
                )
            };
        }

        public RemoveItemNoteResponse RemoveItemNote(RemoveItemNoteRequest request)
        {
            return new RemoveItemNoteResponse
            {
                ItemNote = ExecuteWork(() =>
                    _itemNotesDeletionDomainService.RemoveItemNote(_currentContext.ProjectId, request.NoteIdToRemove)
                )
            };
        }

        /// <summary>
        /// The batch path calls DeleteItemNote rather than RemoveItemNote, with the ids copied to
        /// an array. Its result fills RemoveItemNotes.
        /// </summary>
        public RemoveItemNotesResponse RemoveItemNotes(RemoveItemNotesRequest request)
        {
            return new RemoveItemNotesResponse
            {
                RemoveItemNotes = ExecuteWork(() =>
                    _itemNotesDeletionDomainService.DeleteItemNote(_currentContext.ProjectId, request.NoteIds.ToArray())
                )
            };
        }

        /// <summary>
        /// Any value the update returns is not used, and the response carries no data.
        /// </summary>
        public UpdateItemNoteTitleResponse UpdateItemNoteTitle(UpdateItemNoteTitleRequest request)
        {
            ExecuteWork(() =>
                    _itemNoteUpdateDomainService.UpdateItemNoteTitle(_currentContext.ProjectId, request.NoteId, request.Title, _currentContext.Username)
                );

            return new UpdateItemNoteTitleResponse();
        }

        /// <summary>
        /// Has the same shape as the title update, with the content sent in place of the title.
        /// </summary>
        public UpdateItemNoteContentResponse UpdateItemNoteContent(UpdateItemNoteContentRequest request)
        {
            ExecuteWork(() =>
                    _itemNoteUpdateDomainService.UpdateItemNoteContent(_currentContext.ProjectId, request.NoteId, request.Content, _currentContext.Username)
                );

            return new UpdateItemNoteContentResponse();
        }

        /// <summary>
        /// The ReInsertItemNote payload is passed through whole, and only the id returned by the
        /// creation service goes back in the response.
        /// </summary>
        public ReInsertItemNoteResponse ReInsertItemNote(ReInsertItemNoteRequest request)
        {
            return new ReInsertItemNoteResponse
            {
                ItemNoteId = ExecuteWork(() =>
                            _itemNotesCreationDomainService.ReInsertItemNote(_currentContext.ProjectId, request.ReInsertItemNote)
                )
            };
        }
    }
}
