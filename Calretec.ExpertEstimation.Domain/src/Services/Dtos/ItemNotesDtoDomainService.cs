/*
 * Copies an item note's id, title, content, priority and its created and modified audit fields
 * into an ItemNoteDto, field by field, without any lookups.
 */
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Dtos.ItemNotes;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ItemNotesDtoDomainService : DomainService, IItemNotesDtoDomainService
    {
        public ItemNoteDto ConvertToDto(IItemNote itemNote)
        {
            return new ItemNoteDto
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
        }
    }
}
