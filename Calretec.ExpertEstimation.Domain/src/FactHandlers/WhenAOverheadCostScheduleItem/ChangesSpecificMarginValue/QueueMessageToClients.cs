/*
 * Sends clients the new specific margin values of overhead schedule items in one message per
 * handler instance. The message is queued when the first fact arrives and is fed by every fact
 * through the shared dictionary.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesSpecificMarginValue
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemSpecificMarginValueChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, decimal> _marginValuesById = new Dictionary<Guid, decimal>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemSpecificMarginValueChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemSpecificMarginValuesChangedMessage(fact.ProjectId) { SpecificMarginValuesByItemId = _marginValuesById });
                _messageQueued = true;
            }

            // The decimal is stored as read from the item. A second change to the same item
            // replaces the first, so the dictionary holds only the latest value.
            _marginValuesById[fact.Item.Id] = fact.Item.MarginValue;
        }
    }
}
