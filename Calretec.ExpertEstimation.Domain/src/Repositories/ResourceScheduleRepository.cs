using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Resource schedule of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class ResourceScheduleRepository : SerialWriteAccessRepository<ResourceSchedule>, IResourceScheduleRepository
    {
        public ResourceScheduleRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
