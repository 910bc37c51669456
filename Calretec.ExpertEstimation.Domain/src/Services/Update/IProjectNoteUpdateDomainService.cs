/*
 * Declares updating a project's notes from raw bytes, which returns a bool.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IProjectNoteUpdateDomainService
    {
        bool UpdateProjectNotes(Guid projectId, byte[] projectNoteContent);
    }
}
