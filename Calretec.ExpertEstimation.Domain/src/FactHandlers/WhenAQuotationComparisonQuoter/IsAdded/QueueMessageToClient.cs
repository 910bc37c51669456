/*
 * Batches added quoters into one client message per handler instance. The first fact queues the
 * message around a shared list, and every fact appends DTOs for all the quoters it carries.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.IsAdded
{
    public class QueueMessageToClient : EventHandlerBase,
        IHandle<QuotationComparisonQuotersAdded>
    {
        bool _messageQueued;
        /// <summary>
        /// A list rather than a dictionary, so nothing is deduplicated: a quoter that appears in
        /// two facts is listed twice. The list goes to the message while still empty.
        /// </summary>
        readonly List<QuoterDto> _queuedQuoters = new List<QuoterDto>();

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuotersAdded fact)
        {
            if (_messageQueued == false)
            {
                var message =
                    new QuotationComparisonQuotersAddedMessage(fact.ProjectId, fact.QuotationComparisonId,
                        _queuedQuoters);
                UnitOfWork.QueueMessage(message);
                _messageQueued = true;
            }

            // Each quoter is translated at handling time. A fact with no quoters adds nothing.
            _queuedQuoters.AddRange(fact.Quoters.Select(quoter => QuotationComparisonQuoterTranslation.ToDto(quoter)));
        }
    }
}
