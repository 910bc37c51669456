/*
 * Adds item notes to a project's notes aggregate, which is loaded for write with the service's
 * unit of work. Both methods first pass the requested title through ToUniqueString against the
 * distinct titles already present, then add the note. When AddItemNote returns false, they throw
 * ExpertEstimationException. CreateItemNote returns a DTO of the new note; ReInsertItemNote keeps
 * the given created and modified stamps and returns only the new note's id.
 */
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;
using ExpertEstimationException = Calretec.ExpertEstimation.Exceptions.ExpertEstimationException;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class ItemNotesCreationDomainService : DomainServiceThatWritesAggregates, IItemNotesCreationDomainService
    {
        private readonly IItemNotesRepository _itemNotesRepository;
        private readonly IItemNotesDtoDomainService _itemNotesDtoDomainService;

        public ItemNotesCreationDomainService(IUnitOfWork unitOfWork, IItemNotesRepository itemNotesRepository, IItemNotesDtoDomainService itemNotesDtoDomainService)
            : base(unitOfWork)
        {
            _itemNotesRepository = itemNotesRepository;
            _itemNotesDtoDomainService = itemNotesDtoDomainService;
        }

        /// <summary>
        /// user defaults to null and goes unchanged into the note; only title, content, priority
        /// and user are supplied here.
        /// </summary>
        public ItemNoteDto CreateItemNote(Guid projectId, string title, string content, int priority, string user = null)
        {
            var projectItemNotes = _itemNotesRepository.GetForWrite(projectId, UnitOfWork);
            // Titles are de-duplicated before being passed as the set the new title must avoid.
            var existing = projectItemNotes.Notes.Select(n => n.Title).Distinct().ToArray();

            var itemNote = new ItemNote(title.ToUniqueString(existing), content, priority, user);
            // A false result stops the call with an exception, so no DTO is built for a note that
            // wasn't added.
            if (!projectItemNotes.AddItemNote(itemNote, projectId))
                throw new ExpertEstimationException("Unable to create the Item Note.");

            return _itemNotesDtoDomainService.ConvertToDto(itemNote);
        }

        /// <summary>
        /// Unlike CreateItemNote, the created and modified stamps and their users are taken from
        /// the DTO rather than left to the note.
        /// </summary>
        public Guid ReInsertItemNote(Guid projectId, ReInsertItemNoteDto itemNoteDto)
        {
            var projectItemNotes = _itemNotesRepository.GetForWrite(projectId, UnitOfWork);
            var existing = projectItemNotes.Notes.Select(n => n.Title).Distinct().ToArray();

            var itemNote = new ItemNote(
                itemNoteDto.Title.ToUniqueString(existing),
                itemNoteDto.Content,
                itemNoteDto.Priority,
                itemNoteDto.Created,
                itemNoteDto.CreatedBy,
                itemNoteDto.Modified,
                itemNoteDto.ModifiedBy);

            if (!projectItemNotes.AddItemNote(itemNote, projectId))
                throw new ExpertEstimationException("Unable to create the Item Note.");

            // Returns the Id of the note built above; the caller gets no DTO.
            return itemNote.Id;
        }
    }
}
