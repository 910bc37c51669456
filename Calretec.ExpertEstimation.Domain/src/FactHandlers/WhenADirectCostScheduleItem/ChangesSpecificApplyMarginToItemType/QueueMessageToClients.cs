/*
 * Collects changes to the specific apply-margin item type of direct cost schedule items and
 * reports them to clients in one message. That message is queued on the first fact with this
 * instance's dictionary. Each fact then stores its item's ApplyToItemType under the item id.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesSpecificApplyMarginToItemType
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
    using System;
    using System.Collections.Generic;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemSpecificApplyMarginItemTypeChanged>
    {
        private readonly Dictionary<Guid, ApplyMarginToItemType> _itemTypesById = new Dictionary<Guid, ApplyMarginToItemType>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemSpecificApplyMarginItemTypeChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemApplySpecificMarginToItemTypesChangedMessage(fact.ProjectId) { SpecificItemTypesByItemId = _itemTypesById });
                _messageQueued = true;
            }

            // The indexer overwrites, so if one item changes type twice, only the later
            // ApplyToItemType remains in the message's dictionary.
            _itemTypesById[fact.Item.Id] = fact.Item.ApplyToItemType;
        }
    }
}
