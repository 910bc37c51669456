/*
 * Repository contract for the QuotationComparisonCalculationResults aggregate, adding nothing to
 * ISerialWriteAccessRepository.
 */
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IQuotationComparisonCalculationResultsRepository : ISerialWriteAccessRepository<QuotationComparisonCalculationResults>
    {
    }
}
