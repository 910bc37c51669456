/*
 * Declares conversion of a single item note into its ItemNoteDto.
 */
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IItemNotesDtoDomainService
{
    ItemNoteDto ConvertToDto(IItemNote itemNote);
}
