using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Calculated resource results of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class ResourceScheduleCalculationResultsRepository : SerialWriteAccessRepository<ResourceScheduleCalculationResults>, IResourceScheduleCalculationResultsRepository
    {
        public ResourceScheduleCalculationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
