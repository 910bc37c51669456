/*
 * Deletes the resource schedule calculation results of a deleted project, forwarding the
 * ProjectDeleted fact's ProjectId and the unit of work held by EventHandlerBase to the calculation
 * results repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheResourceScheduleCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        public DeleteTheResourceScheduleCalculationResults(IUnitOfWork unitOfWork, IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
            : base(unitOfWork)
        {
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        /// <summary>
        /// One expression-bodied call, with no read or existence check before the delete.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _resourceScheduleCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
