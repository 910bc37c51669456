/*
 * Batches changes to the specific margin type of overhead schedule items into one client message
 * mapping item id to margin type. The first fact queues the message with the shared dictionary.
 * Each fact, including the first, then records its item's type in it.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesSpecificMarginType
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemSpecificMarginTypeChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, MarginType> _marginTypesById = new Dictionary<Guid, MarginType>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemSpecificMarginTypeChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemSpecificMarginTypesChangedMessage(fact.ProjectId) { SpecificMarginTypesByItemId = _marginTypesById });
                _messageQueued = true;
            }

            // A later fact for the same item overwrites the earlier entry.
            _marginTypesById[fact.Item.Id] = fact.Item.MarginType;
        }
    }
}
