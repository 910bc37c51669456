/*
 * Declares two note removals in a project: one over an array of ids returning a bool, one
 * returning a note DTO.
 */
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IItemNotesDeletionDomainService
{
    bool DeleteItemNote(Guid projectId, Guid[] noteId);
    ItemNoteDto RemoveItemNote(Guid projectId, Guid noteIdToRemove);
}
