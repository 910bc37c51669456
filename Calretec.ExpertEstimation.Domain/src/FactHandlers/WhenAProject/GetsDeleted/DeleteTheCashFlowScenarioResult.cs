/*
 * Handles ProjectDeleted by deleting the cash flow results stored for the deleted project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheCashFlowScenarioResult : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly ICashFlowResultsRepository _cashFlowResultsRepository;

        public DeleteTheCashFlowScenarioResult(ICashFlowResultsRepository cashFlowResultsRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowResultsRepository = cashFlowResultsRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // This uses the same project id and the unit of work that the other deletion handlers
            // pass to their repositories.
            _cashFlowResultsRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
