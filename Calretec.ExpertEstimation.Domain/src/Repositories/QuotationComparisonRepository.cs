using System;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Quotation comparisons of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class QuotationComparisonRepository : SerialWriteAccessRepository<QuotationComparisons>, IQuotationComparisonRepository
    {
        public QuotationComparisonRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
