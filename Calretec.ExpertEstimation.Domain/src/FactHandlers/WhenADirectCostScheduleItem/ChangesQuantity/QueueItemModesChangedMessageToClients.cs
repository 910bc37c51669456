/*
 * Batches the modes of direct cost schedule items whose quantity changed into a single client
 * message. The first fact queues the message with this handler's dictionary, and every fact
 * records its item's current Mode there by item id.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
    using System;
    using System.Collections.Generic;


    public class QueueItemModesChangedMessageToClients : EventHandlerBase,
                                                         IHandle<DirectCostScheduleItemQuantityChanged>
    {
        private readonly Dictionary<Guid, CostScheduleItemMode> _modeByItemId = new Dictionary<Guid, CostScheduleItemMode>();
        private bool _messageQueued;

        public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemQuantityChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemModesChangedMessage(fact.ProjectId) { ModesById = _modeByItemId });
                _messageQueued = true;
            }

            // The indexer overwrites a repeated item id, so only the mode from the latest fact for
            // that item is kept.
            _modeByItemId[fact.Item.Id] = fact.Item.Mode;
        }
    }
}
