using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Resource policy validation results of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class ResourceSchedulePolicyValidationResultsRepository : SerialWriteAccessRepository<ResourceSchedulePolicyValidationResults>, IResourceSchedulePolicyValidationResultsRepository
    {
        public ResourceSchedulePolicyValidationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
