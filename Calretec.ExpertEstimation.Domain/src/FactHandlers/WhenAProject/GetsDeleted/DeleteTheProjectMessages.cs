/*
 * Deletes a deleted project's messages: Handle hands the fact's ProjectId and the base class's
 * unit of work to the project messages repository's Delete.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectMessages : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IProjectMessagesRepository _projectMessagesRepository;

        public DeleteTheProjectMessages(IUnitOfWork unitOfWork, IProjectMessagesRepository projectMessagesRepository)
            : base(unitOfWork)
        {
            _projectMessagesRepository = projectMessagesRepository;
        }

        /// <summary>
        /// Invoked with the fact directly; no lookup of the messages happens first.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _projectMessagesRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
