/*
 * Handles ProjectDeleted by deleting the direct cost estimate aggregate stored for the deleted
 * project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheDirectCostEstimates : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IDirectCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public DeleteTheDirectCostEstimates(IUnitOfWork unitOfWork, IDirectCostEstimateAggregateRepository costEstimateAggregateRepository) : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The deletion is requested by project id, with the handler's unit of work passed
            // alongside.
            _costEstimateAggregateRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
