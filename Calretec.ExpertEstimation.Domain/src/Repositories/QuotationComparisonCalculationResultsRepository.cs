using System;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Calculated quotation comparison results of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class QuotationComparisonCalculationResultsRepository : SerialWriteAccessRepository<QuotationComparisonCalculationResults>, IQuotationComparisonCalculationResultsRepository
    {
        public QuotationComparisonCalculationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
