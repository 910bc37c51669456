using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Resource calculation templates of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class ResourceCalculationTemplatesRepository : SerialWriteAccessRepository<ResourceCalculationTemplates>, IResourceCalculationTemplatesRepository
    {
        public ResourceCalculationTemplatesRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
