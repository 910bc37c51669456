/*
 * Creates item notes from a title, content, priority and an optional user, and re-inserts a note
 * from a dto, returning its Guid.
 */
using System;
using Calretec.ExpertEstimation.Dtos.ItemNotes;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IItemNotesCreationDomainService
    {
        ItemNoteDto CreateItemNote(Guid projectId, string title, string content, int priority, string usser = null);
        Guid ReInsertItemNote(Guid projectId, ReInsertItemNoteDto itemNoteDto);
    }
}
