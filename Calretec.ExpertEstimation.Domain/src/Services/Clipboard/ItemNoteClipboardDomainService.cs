/*
 * Builds a clipboard model from an item note by copying its id, title, content, priority and
 * created and modified audit values onto a new ItemNoteClipboardModel.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public class ItemNoteClipboardDomainService : DomainService, IItemNoteClipboardDomainService
    {
        public ItemNoteClipboardModel ToClipboardModel(IItemNote itemNote)
        {
            // A new model is returned on every call, and a null note fails on the first property
            // read.
            return new ItemNoteClipboardModel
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
