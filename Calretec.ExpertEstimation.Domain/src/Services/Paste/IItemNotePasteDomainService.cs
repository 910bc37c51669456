using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Domain.Services.Paste
{
    public interface IItemNotePasteDomainService
    {
        /// <summary> Maps the clipboard item notes to this projects valid item notes. </summary>
        /// <returns> A dictionary of matched item notes (old id, new id). </returns>
        IDictionary<Guid, Guid> MapNoteIdsToProject(Guid projectId, ItemNotesClipboardModel itemNotes);
    }
}
