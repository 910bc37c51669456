/*
 * Handles ProjectDeleted by deleting the code flow results held for the deleted project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheCodeFlowResults : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly ICodeFlowResultsRepository _codeFlowResultsRepository;

        public DeleteTheCodeFlowResults(IUnitOfWork unitOfWork, ICodeFlowResultsRepository codeFlowResultsRepository) : base(unitOfWork)
        {
            _codeFlowResultsRepository = codeFlowResultsRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The repository is given only the project id and the handler's unit of work.
            _codeFlowResultsRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
