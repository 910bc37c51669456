using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Domain service responsible for updating Item Notes
    /// </summary>
    public interface IItemNotesUpdateDomainService
    {
        /// <summary>
        /// The update user is given explicitly for the title change.
        /// </summary>
        void UpdateItemNoteTitle(Guid projectId, Guid noteId, string title, string updateUser);
        /// <summary>
        /// Content is changed separately from the title, and the update user is recorded again.
        /// </summary>
        void UpdateItemNoteContent(Guid projectId, Guid noteId, string content, string updateUser);
    }
}
