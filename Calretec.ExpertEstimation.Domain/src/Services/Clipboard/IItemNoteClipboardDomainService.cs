/*
 * Converts a single item note into its clipboard model; no project id is passed.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface IItemNoteClipboardDomainService
    {
        ItemNoteClipboardModel ToClipboardModel(IItemNote itemNote);
    }
}
