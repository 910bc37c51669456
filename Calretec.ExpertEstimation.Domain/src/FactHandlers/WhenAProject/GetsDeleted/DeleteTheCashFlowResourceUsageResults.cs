/*
 * Handles ProjectDeleted by deleting the cash flow resource usage results held for the deleted
 * project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheCashFlowResourceUsageResults : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;

        public DeleteTheCashFlowResourceUsageResults(ICashFlowResourceUsageRepository cashFlowResourceUsageRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The deletion is requested by project id, with the handler's unit of work passed
            // alongside.
            _cashFlowResourceUsageRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
