/*
 * Removes item notes from a project's notes aggregate, which is loaded for write through the unit
 * of work. DeleteItemNote removes several notes and reports whether every removal succeeded, while
 * RemoveItemNote removes one note that no other item links to and returns a snapshot of it.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Notes;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class ItemNotesDeletionDomainService : DomainServiceThatWritesAggregates, IItemNotesDeletionDomainService
    {
        private readonly IItemNotesRepository _itemNotesRepository;

        public ItemNotesDeletionDomainService(IUnitOfWork unitOfWork, IItemNotesRepository itemNotesRepository)
            : base(unitOfWork)
        {
            _itemNotesRepository = itemNotesRepository;
        }

        public bool DeleteItemNote(Guid projectId, Guid[] noteIds)
        {
            var notes = _itemNotesRepository.GetForWrite(projectId, UnitOfWork);

            // All stops at the first id whose removal returns false, so later ids are not tried;
            // an empty array returns true and removes nothing.
            return noteIds.All(noteId => notes.RemoveItemNote(noteId, projectId));
        }

        public ItemNoteDto RemoveItemNote(Guid projectId, Guid noteIdToRemove)
        {
            // The link check runs through DomainChecks before the notes are loaded, so a linked
            // note is refused with an exception and nothing is changed.
            var noteHasLinksCheck = new NoteHasLinksCheck(projectId, noteIdToRemove);
            DomainChecks.Check(noteHasLinksCheck);

            if (noteHasLinksCheck.HasLinks)
            {
                throw new ExpertEstimationException("A Note cannot be removed if it is currently referenced by another item.");
            }

            var notes = _itemNotesRepository.GetForWrite(projectId, UnitOfWork);
            IItemNote itemNote = notes.Notes.FirstOrDefault(n => n.Id == noteIdToRemove);
            if (itemNote == null)
            {
                // An unknown id returns null instead of throwing, after the link check has already
                // passed.
                return null;
            }

            // The values are copied before removal, so the caller still gets the note's details.
            var dto = new ItemNoteDto
                      {
                          Id = itemNote.Id,
                          Title = itemNote.Title,
                          Content = itemNote.Content,
                          Priority = itemNote.Priority,
                          Created = itemNote.Created,
                          CreatedBy = itemNote.CreatedBy,
                          Modified = itemNote.Modified,
                          ModifiedBy = itemNote.ModifiedBy
                      };

            // The Boolean result of the removal is not used here.
            notes.RemoveItemNote(noteIdToRemove, projectId);

            return dto;
        }
    }
}
