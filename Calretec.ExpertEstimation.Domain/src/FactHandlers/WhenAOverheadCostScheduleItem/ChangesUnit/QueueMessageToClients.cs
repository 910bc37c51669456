/*
 * Batches unit changes of overhead schedule items into one client message mapping item id to unit
 * text. The message is queued on the first fact and filled through the same dictionary by each
 * fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUnit
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemUnitChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, string> _unitsByItemId = new Dictionary<Guid, string>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemUnitChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemUnitsChangedMessage(fact.ProjectId) { UnitsByItemId = _unitsByItemId });
                _messageQueued = true;
            }

            // The unit string is stored as read, null included. The latest fact for each item
            // wins.
            _unitsByItemId[fact.Item.Id] = fact.Item.Unit;
        }
    }
}
