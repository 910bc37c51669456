/*
 * Handles a confirmed quoter by queuing one client message per fact, built from the fact's project
 * id and quote id. The handler keeps no state between calls. ScheduleACalculation handles the same
 * fact separately.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.QuoteGetsConfirmed
{
    /// <summary>
    /// Sends only the project id and the confirmed quote id.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonQuoterConfirmed>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterConfirmed fact)
        {
            // There is no dedup, so duplicate facts queue duplicate messages.
            UnitOfWork.QueueMessage(
                new QuotationComparisonQuoteConfirmedMessage(fact.ProjectId, fact.QuoteId));
        }
    }
}
