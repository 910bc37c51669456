/*
 * When a comparison is created, queues one created message for clients. Its DTO combines the
 * comparison from the fact, the resources of the project's stored comparisons, and the calculation
 * result stored under the new comparison's id. Two project-wide reads feed that single message.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Quotations;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.GetsCreated
{
    /// <summary>
    /// Sends clients the newly created comparison together with the project's resources and any
    /// stored calculation result.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonCreated>
    {
        /// <summary>
        /// Read only for its Resources here.
        /// </summary>
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;
        /// <summary>
        /// Read only to look up a result whose id matches the new comparison.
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

        public void Handle(QuotationComparisonCreated fact)
        {
            // Both reads are made for the whole project. The created comparison comes from the
            // fact, not from these reads.
            var quotationComparisons = _quotationComparisonRepository.GetForRead(fact.ProjectId);
            var calculationResults = _quotationComparisonCalculationResultsRepository.GetForRead(fact.ProjectId);

            // SingleOrDefault gives null when no stored result carries the new comparison's id, so
            // the DTO is built without a result. It throws if two results share that id.
            var message = new QuotationComparisonCreatedMessage(fact.ProjectId,
                new QuotationComparisonDto(fact.QuotationComparison, 
                quotationComparisons.Resources,
                calculationResults.Results.SingleOrDefault( r => r.Id == fact.QuotationComparison.Id)));
            UnitOfWork.QueueMessage(message);
        }
    }
}
