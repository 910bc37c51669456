/*
 * Declares lookups of a project's note as raw bytes and of its lock id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectNoteQueryDomainService
    {
        byte[] GetProjectNote(Guid projectId);
        Guid GetProjectNoteLockId(Guid projectId);
    }
}
