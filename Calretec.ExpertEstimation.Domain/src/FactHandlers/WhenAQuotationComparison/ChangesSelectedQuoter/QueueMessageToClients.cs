/*
 * Tells clients that a comparison's selected quoter changed by queuing one message per fact,
 * carrying the project id, the comparison id and the new quoter id.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.ChangesSelectedQuoter
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<QuotationComparisonSelectedQuoterUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonSelectedQuoterUpdated fact)
        {
            // Only the three ids are sent. No quoter details are translated here, unlike the
            // creation and details handlers.
            UnitOfWork.QueueMessage(new QuotationComparisonSelectedQuoterUpdatedMessage(fact.ProjectId,
                fact.QuotationComparisonId,
                fact.NewSelectedQuoterId));
        }
    }
}
