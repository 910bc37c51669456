/*
 * Collects, for each overhead schedule item, the item type its specific margin applies to after a
 * change, and sends them to clients as one message. The message is queued on the first fact with
 * the dictionary that this fact and later facts then fill.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesSpecificApplyMarginToItemType
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemSpecificApplyMarginItemTypeChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, ApplyMarginToItemType> _itemTypesById = new Dictionary<Guid, ApplyMarginToItemType>();
   
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemSpecificApplyMarginItemTypeChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemApplySpecificMarginToItemTypesChangedMessage(fact.ProjectId) { SpecificItemTypesByItemId = _itemTypesById });
                _messageQueued = true;
            }

            // Read from the item after the change. A repeated item id keeps the last value.
            _itemTypesById[fact.Item.Id] = fact.Item.ApplyToItemType;
        }
    }
}
