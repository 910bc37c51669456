/*
 * Repository contract for the QuotationComparisons aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IQuotationComparisonRepository : ISerialWriteAccessRepository<QuotationComparisons>
    {
    }
}
