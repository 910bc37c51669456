using System;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Calculated subcontractor comparison results of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class SubcontractorComparisonCalculationResultsRepository : SerialWriteAccessRepository<SubcontractorComparisonCalculationResults>, ISubcontractorComparisonCalculationResultsRepository
    {
        public SubcontractorComparisonCalculationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
