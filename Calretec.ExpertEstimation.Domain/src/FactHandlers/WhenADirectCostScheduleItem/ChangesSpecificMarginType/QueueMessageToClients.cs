/*
 * Reports specific margin type changes on direct cost schedule items to clients in one message per
 * handler instance. The first fact queues the message holding _marginTypesById, and each fact,
 * that one included, sets its item's MarginType under the item's id.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesSpecificMarginType
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
    using System;
    using System.Collections.Generic;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemSpecificMarginTypeChanged>
    {
        private readonly Dictionary<Guid, MarginType> _marginTypesById = new Dictionary<Guid, MarginType>();
        /// <summary>
        /// Set once the message is queued and never cleared, so later facts only update the
        /// dictionary.
        /// </summary>
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemSpecificMarginTypeChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemSpecificMarginTypesChangedMessage(fact.ProjectId) { SpecificMarginTypesByItemId = _marginTypesById });
                _messageQueued = true;
            }

            _marginTypesById[fact.Item.Id] = fact.Item.MarginType;
        }
    }
}
