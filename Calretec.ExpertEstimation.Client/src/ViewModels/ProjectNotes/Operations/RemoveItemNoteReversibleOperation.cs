/*
 * Removes a note through the item notes command service and returns the operation that undoes it.
 * OnExecute turns a failed response into a result built from its error text, stops when no note
 * copy comes back, and otherwise wraps that copy in a ReInsertItemNoteOperation. That operation
 * re-inserts the copy and, on success, returns a new remove operation from the same factory. Undo
 * and redo therefore keep alternating between the two types, each built from the newest server
 * reply.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectNotes.Operations
{
    /// <summary>
    /// Removes an item note on the server. The undo inserts the removed note again from the copy
    /// the server returns; redoing removes the re-inserted note.
    /// </summary>
    public class RemoveItemNoteReversibleOperation : ReversibleOperationBase
    {
        private readonly IItemNotesCommandService _itemNotesCommandService;
        private readonly Factory _factory;
        private readonly Guid _noteId;

        /// <summary>
        /// Passed along to the re-insert operation, which calls it to build the next remove
        /// operation.
        /// </summary>
        public delegate RemoveItemNoteReversibleOperation Factory(Guid lockScope, Guid noteId);

        public RemoveItemNoteReversibleOperation(IItemNotesCommandService itemNotesCommandService, Factory factory, Guid lockScope, Guid noteId)
            : base(lockScope)
        {
            _itemNotesCommandService = itemNotesCommandService;
            _factory = factory;
            _noteId = noteId;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _itemNotesCommandService.RemoveItemNote(new RemoveItemNoteRequest { NoteIdToRemove = _noteId });

            if (!response.Success)
            {
                // Each error message is joined with new lines into the result text, and no reverse
                // operation is produced, so nothing can be undone.
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            if (response.ItemNote == null)
            {
                // Without a copy of the removed note there is nothing to re-insert, so the
                // operation stops instead of offering an undo.
                return ReversibleOperationResult.Stop;
            }

            return new ReversibleOperationResult(new ReInsertItemNoteOperation(_itemNotesCommandService, _factory, LockScope, response.ItemNote));
        }

        /// <summary>
        /// Inserts a removed note again; its reverse removes it once more.
        /// </summary>
        private sealed class ReInsertItemNoteOperation : ReversibleOperationBase
        {
            private readonly IItemNotesCommandService _itemNotesCommandService;
            private readonly Factory _removeFactory;
            private readonly ItemNoteDto _itemNote;

            public ReInsertItemNoteOperation(IItemNotesCommandService itemNotesCommandService, Factory removeFactory, Guid lockScope, ItemNoteDto itemNote)
                : base(lockScope)
            {
                _itemNotesCommandService = itemNotesCommandService;
                _removeFactory = removeFactory;
                _itemNote = itemNote;
            }

            public override ReversibleOperationResult OnExecute()
            {
                // Only the copy's title, content, priority and created and modified details are
                // sent, and the server answers with the id the note now has.
                var response = _itemNotesCommandService.ReInsertItemNote(new ReInsertItemNoteRequest
                {
                    ReInsertItemNote = new ReInsertItemNoteDto
                    {
                        Title = _itemNote.Title,
                        Content = _itemNote.Content,
                        Priority = _itemNote.Priority,
                        Created = _itemNote.Created,
                        CreatedBy = _itemNote.CreatedBy,
                        Modified = _itemNote.Modified,
                        ModifiedBy = _itemNote.ModifiedBy
                    }
                });

                if (!response.Success)
                {
                    return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
                }

                // The reverse removes response.ItemNoteId, the id from this re-insert, rather than
                // the id of the note that was first removed.
                return new ReversibleOperationResult(_removeFactory(LockScope, response.ItemNoteId));
            }
        }
    }
}
