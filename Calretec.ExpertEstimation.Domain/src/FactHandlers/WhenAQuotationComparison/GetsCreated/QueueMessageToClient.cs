/*
 * When a quotation comparison is created, converts the whole comparison to a DTO and queues one
 * message per fact carrying it with the project id. Clients therefore get the full new comparison
 * rather than single fields.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.GetsCreated
{
    public class QueueMessageToClient : EventHandlerBase,
        IHandle<QuotationComparisonCreated>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonCreated fact)
        {
            // Translation happens here, at handling time, so the DTO reflects the comparison as it
            // stands when the fact is handled.
            var quotationComparisonDto =
                QuotationComparisonTranslation.ToDto(fact.QuotationComparison);
            var message =
                new QuotationComparisonCreatedMessage(fact.ProjectId, quotationComparisonDto);
            UnitOfWork.QueueMessage(message);
        }
    }
}
