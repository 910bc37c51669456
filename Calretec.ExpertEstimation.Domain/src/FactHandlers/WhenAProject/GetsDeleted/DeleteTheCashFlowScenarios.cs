/*
 * Handles ProjectDeleted by deleting the cash flow scenarios belonging to the deleted project's
 * id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheCashFlowScenarios : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public DeleteTheCashFlowScenarios(IUnitOfWork unitOfWork, ICashFlowScenariosRepository cashFlowScenariosRepository) : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The deletion is requested by project id alone, together with the handler's unit of
            // work.
            _cashFlowScenariosRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
