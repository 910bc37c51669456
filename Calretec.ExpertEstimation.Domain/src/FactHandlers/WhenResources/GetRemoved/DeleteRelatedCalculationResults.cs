/*
 * When resources are removed, this loads the project's resource schedule calculation results for
 * write through the unit of work and removes the results of all removed resource ids in a single
 * call.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    public class DeleteRelatedCalculationResults : EventHandlerBase, IHandle<ResourcesRemoved>
    {
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        public DeleteRelatedCalculationResults(
            IUnitOfWork unitOfWork,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository
            ) : base( unitOfWork )
        {
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        public void Handle(ResourcesRemoved fact)
        {
            var results = _resourceScheduleCalculationResultsRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            // The ids keep the fact's order, and duplicates are not filtered out here.
            var ids = fact.Resources.Select(r => r.Id).ToArray();

            results.RemoveResourceResults(ids.ToArray());
        }
    }
}
