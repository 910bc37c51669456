using System;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Subcontractor comparisons of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class SubcontractorComparisonRepository : SerialWriteAccessRepository<SubcontractorComparisons>, ISubcontractorComparisonRepository
    {
        public SubcontractorComparisonRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
