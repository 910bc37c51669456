/*
 * Reads a project's note, both its stored content bytes and its lock id, each through its own read
 * of the note repository.
 */
using System;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectNoteQueryDomainService : DomainService, IProjectNoteQueryDomainService
    {
        private readonly IProjectNoteRepository _projectNoteRepository;

        public ProjectNoteQueryDomainService(IProjectNoteRepository projectNoteRepository)
        {
            _projectNoteRepository = projectNoteRepository;
        }

        public byte[] GetProjectNote(Guid projectId)
        {
            return _projectNoteRepository.GetForRead(projectId, false).Content;
        }

        /// <summary>
        /// Does its own load, separate from GetProjectNote, so getting both the content and the
        /// lock id takes two repository reads.
        /// </summary>
        public Guid GetProjectNoteLockId(Guid projectId)
        {
            return _projectNoteRepository.GetForRead(projectId, false).LockId;
        }
    }
}
