/*
 * Converts each calculated quote result to its DTO with ToDto, then queues one message per fact
 * holding the project id and that list.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonQuoteResults.GetCalculated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<QuotationComparisonQuoteResultsCalculated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoteResultsCalculated fact)
        {
            // ToList builds the DTO list when the message is queued, so the message holds a list
            // rather than a lazy query.
            UnitOfWork.QueueMessage(
                new QuotationComparisonQuoteResultsCalculatedMessage(fact.ProjectId,
                    fact.Results.Select(i => i.ToDto()).ToList()));
        }
    }
}
