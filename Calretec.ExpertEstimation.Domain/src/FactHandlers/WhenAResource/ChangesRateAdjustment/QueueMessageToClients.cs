/*
 * Batches rate-adjustment changes on base resources into one resource-id-to-decimal dictionary,
 * and queues a single BaseResourceRateAdjustmentUpdatedMessage for the first accepted fact's
 * project. The ScheduleResourceCalculations handler in this folder handles the same fact type
 * separately.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesRateAdjustment
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<BaseResourceRateAdjustmentChanged>, IHandleFacts
    {
        private readonly Dictionary<Guid, decimal> _rateAdjustmentByResourceId= new Dictionary<Guid, decimal>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(BaseResourceRateAdjustmentChanged fact)
        {
            // A fact without a base resource is ignored and never queues the message.
            if(fact.BaseResource == null)
            {
                return;
            }

            if(!_messageQueued)
            {
                UnitOfWork.QueueMessage(new BaseResourceRateAdjustmentUpdatedMessage(fact.ProjectId, _rateAdjustmentByResourceId));
                _messageQueued = true;
            }
            // If the same resource is adjusted twice, the later value overwrites the earlier one.
            _rateAdjustmentByResourceId[fact.BaseResource.Id] = fact.BaseResource.RateAdjustment;
        }
    }
}
