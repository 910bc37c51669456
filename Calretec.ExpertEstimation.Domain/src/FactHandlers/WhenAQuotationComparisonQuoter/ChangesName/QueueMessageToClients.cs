/*
 * Batches quoter name changes into one client message per handler instance. The first fact queues
 * the message with the shared dictionary, then each fact writes its quoter's current name under
 * the quoter's id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.ChangesName
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<QuotationComparisonQuoterNameUpdated>
    {
        bool _messageQueued;
        /// <summary>
        /// Keyed by quoter id, so repeated renames of one quoter keep only the last name. The
        /// dictionary is passed to the message while still empty.
        /// </summary>
        readonly Dictionary<Guid, string> _queuedNameByQuoterId = new Dictionary<Guid, string>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterNameUpdated fact)
        {
            if (_messageQueued == false)
            {
                var message =
                    new QuotationComparisonQuoterNameChangedMessage(fact.ProjectId, fact.QuotationComparisonId,
                        _queuedNameByQuoterId);
                UnitOfWork.QueueMessage(message);
                _messageQueued = true;
            }

            _queuedNameByQuoterId[fact.Quoter.Id] = fact.Quoter.Name;
        }
    }
}
