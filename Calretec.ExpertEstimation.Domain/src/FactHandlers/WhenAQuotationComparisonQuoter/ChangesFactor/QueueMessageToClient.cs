/*
 * Batches quoter factor changes into one client message per handler instance. The first fact
 * queues the message around a shared dictionary, and each fact records its quoter's current factor
 * under the quoter's id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.ChangesFactor
{
    public class QueueMessageToClient : EventHandlerBase,
        IHandle<QuotationComparisonQuoterFactorUpdated>
    {
        bool _messageQueued;
        /// <summary>
        /// Later facts for the same quoter overwrite the entry, so a factor changed to 1.0 and then
        /// to 1.2 is held as 1.2.
        /// </summary>
        readonly Dictionary<Guid, decimal> _queuedFactorByQuoterId = new Dictionary<Guid, decimal>();

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterFactorUpdated fact)
        {
            if (_messageQueued == false)
            {
                // The comparison id and project id are taken from the first fact only.
                var message =
                    new QuotationComparisonQuoterFactorChangedMessage(fact.ProjectId, fact.QuotationComparisonId,
                        _queuedFactorByQuoterId);
                UnitOfWork.QueueMessage(message);
                _messageQueued = true;
            }

            _queuedFactorByQuoterId[fact.Quoter.Id] = fact.Quoter.QuoterFactor;
        }
    }
}
