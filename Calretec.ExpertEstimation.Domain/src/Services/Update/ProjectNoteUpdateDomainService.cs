/*
 * Updates the content of a project's notes. The notes aggregate is loaded for write in the shared
 * unit of work, and its content is set directly.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class ProjectNoteUpdateDomainService : DomainServiceThatWritesAggregates, IProjectNoteUpdateDomainService
    {
        private readonly IProjectNoteRepository _projectNoteRepository;

        public ProjectNoteUpdateDomainService(IUnitOfWork unitOfWork,
            IProjectNoteRepository projectNoteRepository) :
            base(unitOfWork)
        {
            _projectNoteRepository = projectNoteRepository;
        }

        /// <summary>
        /// Returns SetContent's own result unchanged. The meaning of true and false is decided by
        /// the notes entity.
        /// </summary>
        public bool UpdateProjectNotes(Guid projectId, byte[] projectNoteContent)
        {
            return _projectNoteRepository.GetForWrite(projectId, UnitOfWork).SetContent(projectNoteContent);
        }
    }
}
