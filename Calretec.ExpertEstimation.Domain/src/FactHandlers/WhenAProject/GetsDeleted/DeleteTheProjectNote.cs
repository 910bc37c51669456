/*
 * Deletes the note of a deleted project by calling the project note repository's Delete with the
 * ProjectDeleted fact's ProjectId and the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectNote : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        /// <summary>
        /// Injected repository, assigned once in the constructor.
        /// </summary>
        private readonly IProjectNoteRepository _projectNoteRepository;

        public DeleteTheProjectNote(IUnitOfWork unitOfWork, IProjectNoteRepository projectNoteRepository)
            : base(unitOfWork)
        {
            _projectNoteRepository = projectNoteRepository;
        }

        public void Handle(ProjectDeleted fact) => _projectNoteRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
