/*
 * Deletes a project's overhead cost estimate aggregate when the project is deleted, forwarding
 * ProjectId from the ProjectDeleted fact and the base class's UnitOfWork to the aggregate
 * repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheOverheadCostEstimates : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        /// <summary>
        /// Aggregate repository injected through the constructor; Handle is its only user here.
        /// </summary>
        private readonly IOverheadCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public DeleteTheOverheadCostEstimates(IUnitOfWork unitOfWork, IOverheadCostEstimateAggregateRepository costEstimateAggregateRepository)
            : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public void Handle(ProjectDeleted fact) => _costEstimateAggregateRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
