/*
 * Batches quoter detail updates into one client message per handler instance. The first fact
 * queues a message around a shared dictionary, and every fact then stores its quoter's translated
 * DTO under the quoter's id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.QuoteDetails;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.GetsUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<QuotationComparisonQuoterDetailsUpdated>
    {
        bool _messageQueued;
        /// <summary>
        /// Keyed by quoter id, so a quoter updated twice keeps only its latest DTO. The message
        /// receives this instance before any entry exists.
        /// </summary>
        readonly Dictionary<Guid, QuoterDto> _quoterDtoById = new Dictionary<Guid, QuoterDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterDetailsUpdated fact)
        {
            if (_messageQueued == false)
            {
                // The project id and comparison id come from the first fact only.
                UnitOfWork.QueueMessage(new QuotationComparisonQuoteUpdatedMessage(fact.ProjectId,
                    fact.QuotationComparisonId,
                    _quoterDtoById));
                _messageQueued = true;
            }

            // The DTO is translated at handling time from the quoter on the fact.
            _quoterDtoById[fact.QuoterDomainModel.Id] =
                QuotationComparisonQuoterTranslation.ToDto(fact.QuoterDomainModel);
        }
    }
}
