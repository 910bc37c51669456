/*
 * Gathers duration-type changes of direct cost schedule items into one
 * DirectCostScheduleItemDurationTypesChangedMessage per handler instance. The first fact queues
 * the message with the project id and this handler's dictionary, and every fact then records its
 * item's DurationType there; the flag stops any second queuing.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDurationType
{
    public class QueueMessageToClients : 
        EventHandlerBase, 
        IHandle<DirectCostScheduleItemDurationTypeChanged>
    {
        private bool _messageQueued;
        /// <summary>
        /// Keyed by item id. Each value is the item's DurationType as read at the moment its fact
        /// is handled.
        /// </summary>
        private readonly Dictionary<Guid, DurationPeriodLength> _durationTypesByItemId = new Dictionary<Guid, DurationPeriodLength>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemDurationTypeChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemDurationTypesChangedMessage(fact.ProjectId)
                    {
                        DurationTypesByItemId = _durationTypesByItemId,
                    });
                _messageQueued = true;
            }

            // Last write wins: two facts for one item leave only the DurationType read by the
            // later one.
            _durationTypesByItemId[fact.Item.Id] = fact.Item.DurationType;
        }
    }
}
