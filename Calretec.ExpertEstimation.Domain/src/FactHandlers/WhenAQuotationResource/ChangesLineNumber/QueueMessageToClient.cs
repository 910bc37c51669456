/*
 * Turns a line-number change on a quotation resource into one client message. Every value except
 * the project id is read from the resource object the fact carries, not from separate fact fields.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationResource.ChangesLineNumber
{
    /// <summary>
    /// Tells clients the new line number of a quotation resource inside its comparison.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationResourceLineNumberChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourceLineNumberChanged fact)
        {
            // The argument order is project, comparison, resource, then line number. The values
            // are read when the fact is handled, so they reflect the resource object's state at
            // that moment.
            var message = new QuotationComparisonResourceLineNumberChangedMessage(
                fact.ProjectId,
                fact.QuotationResource.QuoteComparisonId,
                fact.QuotationResource.Id,
                fact.QuotationResource.LineNumber);

            UnitOfWork.QueueMessage(message);
        }
    }
}
