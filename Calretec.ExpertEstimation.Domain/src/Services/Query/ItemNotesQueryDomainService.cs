/*
 * Returns every note stored for a project as DTOs. It reads the notes aggregate through the
 * repository and converts each note with the DTO domain service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ItemNotes;

namespace Calretec.ExpertEstimation.Domain.Services.Query {
    /// <summary>
    /// A domain service for <see cref="IItemNotes"/> queries.
    /// </summary>
    public class ItemNotesQueryDomainService : DomainService, IItemNotesQueryDomainService {
        /// <summary>
        /// Source of the per-project notes aggregate, which is only read here through GetForRead.
        /// </summary>
        private readonly IItemNotesRepository _itemNotesRepository;
        private readonly IItemNotesDtoDomainService _itemNotesDtoDomainService;

        /// <summary>
        /// Creates the <see cref="ItemNotesQueryDomainService"/> service.
        /// </summary>
        /// <param name="itemNotesRepository">
        /// <inheritdoc cref="_itemNotesRepository"/>
        /// </param>
        /// <param name="itemNotesDtoDomainService">
        /// <inheritdoc cref="_itemNotesDtoDomainService"/>
        /// </param>
        public ItemNotesQueryDomainService(
            IItemNotesRepository itemNotesRepository,
            IItemNotesDtoDomainService itemNotesDtoDomainService) {
            _itemNotesRepository = itemNotesRepository;
            _itemNotesDtoDomainService = itemNotesDtoDomainService;
        }

        /// <inheritdoc/>
        public IEnumerable<ItemNoteDto> GetAllItemNotes(Guid projectId) {
            // ToArray runs the conversion of every note before returning, so callers get a fixed
            // array. An empty notes collection yields an empty array.
            return _itemNotesRepository.GetForRead(projectId, false).Notes
                .Select(n => _itemNotesDtoDomainService.ConvertToDto(n)).ToArray();
        }
    }
}
