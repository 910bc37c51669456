/*
 * Holds two handlers for a change in a quotation resource's quoted quantity. QueueMessageToClient
 * queues a single client message per handler instance on the first fact. Every fact, including the
 * first, then records its resource's latest quantity into a dictionary that was handed to that
 * message. ScheduleACalculation schedules a quotation comparisons calculation for the project on
 * every fact.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationResource.ChangesQuotedQuantity
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationResourceQuotedQuantityChanged>
    {
        /// <summary>
        /// Once set, this stays true for the life of the instance, so each instance queues at most
        /// one message.
        /// </summary>
        private bool _messageQueued;
        /// <summary>
        /// Keyed by quotation resource id. A later fact for the same resource overwrites the
        /// earlier value. For example, facts R1=5, R2=null, R1=7 leave {R1: 7, R2: null}.
        /// </summary>
        private readonly Dictionary<Guid, decimal?> _newQuotedQuantityByQuotationResourceId = new Dictionary<Guid, decimal?>();

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourceQuotedQuantityChanged fact)
        {
            if (!_messageQueued)
            {
                // Project and comparison ids come from the first fact only. The dictionary passed
                // here is still empty; its entries are written after queueing.
                var message = new QuotationComparisonResourceQuotedQuantityChangedMessage(
                    fact.ProjectId,
                    fact.QuotationResource.QuoteComparisonId,
                    _newQuotedQuantityByQuotationResourceId);

                UnitOfWork.QueueMessage(message);
                _messageQueued = true;
            }

            _newQuotedQuantityByQuotationResourceId[fact.QuotationResource.Id] = fact.QuotationResource.QuotedQuantity;
        }
    }
    

    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationResourceQuotedQuantityChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourceQuotedQuantityChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
