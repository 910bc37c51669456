/*
 * Once quote results are calculated, reads every stored comparison and every calculation result
 * for the project, then queues one value-changed message per comparison. Each comparison is
 * translated to a domain model and turned into a DTO together with its matching result, or with
 * null when it has none. Clients therefore receive every comparison, including those without a
 * result.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Quotations;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisonCalculationResults;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.ChangesValue
{
    /// <summary>
    /// After quote results are calculated, sends every comparison in the project to clients, one
    /// message each.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonQuoteResultsCalculated>
    {
        /// <summary>
        /// Source of the project's stored comparisons; it is only read here.
        /// </summary>
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;
        /// <summary>
        /// Source of the stored per-comparison results, which are matched to comparisons by id.
        /// </summary>
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;

        public QueueMessageToClient(
            IUnitOfWork unitOfWork, 
            IQuotationComparisonRepository quotationComparisonRepository,
            IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository) : base(unitOfWork)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
        }

        public void Handle(QuotationComparisonQuoteResultsCalculated fact)
        {
            // Both reads are for the fact's project and are made once, before the loop.
            var quotationComparisons = _quotationComparisonRepository.GetForRead(fact.ProjectId);
            var calculationResults = _quotationComparisonCalculationResultsRepository.GetForRead(fact.ProjectId);
            // An empty Comparisons collection queues no messages.
            foreach (var comparison in quotationComparisons.Comparisons)
            {
                // The result is null when the comparison has no calculated entry. SingleOrDefault
                // throws on duplicate ids.
                var comparisonCalculationResult = calculationResults.Results.SingleOrDefault(r => r.Id == comparison.Id);
                // For example, three comparisons with results stored for two of them give three
                // DTOs, one of them built with a null result.
                var value = QuotationComparisonTranslation.ToDomainModel(comparison).ToDto(comparisonCalculationResult == null
                    ? null
                    : QuotationComparisonCalculationResultTranslation.ToDomainModel(comparisonCalculationResult));
                // Each message is queued separately, so the number of queued messages equals the
                // number of comparisons.
                UnitOfWork.QueueMessage(new QuotationComparisonValueChangedMessage(fact.ProjectId, value));                
            }
        }
    }
}
