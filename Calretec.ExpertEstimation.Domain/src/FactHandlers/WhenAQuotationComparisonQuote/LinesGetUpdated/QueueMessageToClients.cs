/*
 * Gathers the updated quote lines of each quoter into one client message per handler instance. The
 * first fact queues the message around a shared dictionary. Each fact then translates all of its
 * quoter's current lines to DTOs and stores them under the quoter's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.LinesGetUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<QuotationComparisonQuoterLinesUpdated>
    {
        bool _messageQueued;

        readonly Dictionary<Guid, QuotationComparisonQuoteLineCollectionDto> _updatedQuoteLineByQuoterId =
            new Dictionary<Guid, QuotationComparisonQuoteLineCollectionDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterLinesUpdated fact)
        {
            if (_messageQueued == false)
            {
                // Only the first fact's project id and comparison id reach the message.
                UnitOfWork.QueueMessage(new QuotationComparisonQuoteLinesUpdatedMessage(fact.ProjectId,
                    fact.QuotationComparison.Id,
                    _updatedQuoteLineByQuoterId));
                _messageQueued = true;
            }

            // The whole set of lines replaces any earlier entry for the quoter. For example, two
            // facts for one quoter with 3 lines and then 5 lines leave a single entry of 5 lines.
            // ToArray fixes the translated lines at handling time.
            _updatedQuoteLineByQuoterId[fact.Quoter.Id] =
                new QuotationComparisonQuoteLineCollectionDto(fact.Quoter.QuoteLines.Select(quoteLine =>
                    QuotationComparisonQuoteLineTranslation.ToDto(quoteLine)).ToArray());
        }
    }
}
