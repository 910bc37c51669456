/*
 * Pastes clipboard item notes into a project's note aggregate. Each note is rebuilt as a new
 * ItemNote, and the method returns a map from clipboard keys to the ids the notes carry in the
 * project.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Paste
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calretec.ExpertEstimation.Extensions;
    using Interfaces;
    using ClipboardModel;
    using Repositories;
    using Entities.ItemNotesAggregate;

    public class ItemNotePasteDomainService : DomainServiceThatWritesAggregates, IItemNotePasteDomainService
    {
        private readonly IItemNotesRepository _itemNotesRepository;
        
        public ItemNotePasteDomainService(IUnitOfWork unitOfWork, IItemNotesRepository itemNotesRepository) : base(unitOfWork) 
        {
            _itemNotesRepository = itemNotesRepository;
        }

        /// <summary>
        /// Returns an empty map for a null or empty clipboard without loading the project notes.
        /// </summary>
        public IDictionary<Guid, Guid> MapNoteIdsToProject(Guid projectId, ItemNotesClipboardModel itemNotes)
        {
            var mappedIds = new Dictionary<Guid, Guid>();

            if (itemNotes==null || itemNotes.NotesById.IsNullOrEmpty())
            {
                return mappedIds;
            }
            
            // The project's notes are loaded through the shared unit of work so that the additions
            // below land on the aggregate being written.
            var projectItemNotes = _itemNotesRepository.GetForWrite(projectId, UnitOfWork);
            
            foreach (var keyValuePair in itemNotes.NotesById)
            {
                var itemNoteToPaste = keyValuePair.Value;
                // Only ids already in the project are checked, so pasting into a different project
                // keeps the note's own id.
                if (projectItemNotes.Notes.Any(n=> n.Id==itemNoteToPaste.Id))
                {
                    // avoid id collision for copy&paste in same project
                    itemNoteToPaste.Id= Guid.NewGuid();
                }
            
                var itemNoteToAdd = new ItemNote(
                    itemNoteToPaste.Title,
                    itemNoteToPaste.Content,
                    itemNoteToPaste.Priority,
                    itemNoteToPaste.Created,
                    itemNoteToPaste.CreatedBy,
                    itemNoteToPaste.Modified,
                    itemNoteToPaste.ModifiedBy) 
                {
                    Id = itemNoteToPaste.Id
                };

                // Only notes the aggregate accepts are mapped, and a rejected note leaves no
                // entry. For example, a key whose note id collided maps to the newly generated id,
                // not the old one.
                if (projectItemNotes.AddItemNote(itemNoteToAdd, projectId))
                {
                    mappedIds.Add(keyValuePair.Key, itemNoteToAdd.Id);
                }
            }

            return mappedIds;
        }
    }
}
