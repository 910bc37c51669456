/*
 * Batches quoter notes changes into one client message per handler instance. The first fact queues
 * the message around a shared dictionary, and every fact then records its quoter's notes.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.ChangesNotes
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<QuotationComparisonQuoterNotesUpdated>
    {
        bool _messageQueued;
        /// <summary>
        /// Maps quoter id to notes. Only the first fact's project id and comparison id are used for
        /// the message.
        /// </summary>
        readonly Dictionary<Guid, string> _queuedNotesByQuoterId = new Dictionary<Guid, string>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterNotesUpdated fact)
        {
            if (_messageQueued == false)
            {
                var message =
                    new QuotationComparisonQuoterNotesChangedMessage(fact.ProjectId, fact.QuotationComparisonId,
                        _queuedNotesByQuoterId);
                UnitOfWork.QueueMessage(message);
                _messageQueued = true;
            }

            // Notes are read from the quoter at handling time and overwrite any earlier entry for
            // the same quoter, so the last fact for each quoter wins.
            _queuedNotesByQuoterId[fact.Quoter.Id] = fact.Quoter.Notes;
        }
    }
}
