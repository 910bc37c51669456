/*
 * Reports underline changes on direct cost schedule items to clients in one message per handler
 * instance. The first fact queues the message carrying _underlinesById, and each fact records its
 * item's Underline flag by item id. For a repeated item, the latest fact wins.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesUnderline
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemUnderlineChanged>
    {
        private readonly Dictionary<Guid, bool> _underlinesById = new Dictionary<Guid, bool>();
        /// <summary>
        /// Never reset, so this instance queues only one message no matter how many facts it
        /// handles.
        /// </summary>
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemUnderlineChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemUnderlinesChangedMessage(fact.ProjectId) { UnderlinesById = _underlinesById });
                _messageQueued = true;
            }

            _underlinesById[fact.Item.Id] = fact.Item.Underline;
        }
    }
}
