/*
 * Marks the project result as calculated for resources when a ResourceResultsCalculated fact asks
 * for it, taking the project result for write through the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCalculated
{
    public class SetProjectIsCalculatedForResources : EventHandlerBase, IHandle<ResourceResultsCalculated>
    {
        private readonly IProjectResultRepository _projectResultRepository;

        public SetProjectIsCalculatedForResources(IUnitOfWork unitOfWork,
            IProjectResultRepository projectResultRepository) : base(unitOfWork)
        {
            _projectResultRepository = projectResultRepository;
        }

        public void Handle(ResourceResultsCalculated fact)
        {
            // Facts with MarkAsCalculated false leave the flag as it is; this handler never sets
            // it to false.
            if (!fact.MarkAsCalculated)
            {
                return;
            }

            _projectResultRepository.GetForWrite(fact.ProjectId, UnitOfWork).SetIsCalculatedForResources(true);
        }
    }
}
