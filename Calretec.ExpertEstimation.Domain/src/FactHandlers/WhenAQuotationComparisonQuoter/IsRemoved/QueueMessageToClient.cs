/*
 * Batches removed quoter ids into one client message per handler instance. The first fact queues
 * the message around a shared list, and each fact appends the ids of the quoters it removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.IsRemoved
{
    public class QueueMessageToClient : EventHandlerBase,
        IHandle<QuoteComparisonQuotersRemoved>
    {
        bool _messageQueued;
        /// <summary>
        /// Only ids are kept. An id repeated across facts stays duplicated, and the list is handed
        /// to the message before any id is added.
        /// </summary>
        readonly List<Guid> _removedQuoterIds = new List<Guid>();

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuoteComparisonQuotersRemoved fact)
        {
            if (_messageQueued == false)
            {
                var message =
                    new QuotationComparisonQuotersRemovedMessage(fact.ProjectId, fact.QuotationComparisonId,
                        _removedQuoterIds);
                UnitOfWork.QueueMessage(message);
                _messageQueued = true;
            }

            _removedQuoterIds.AddRange(fact.Quoters.Select(i => i.Id));
        }
    }
}
