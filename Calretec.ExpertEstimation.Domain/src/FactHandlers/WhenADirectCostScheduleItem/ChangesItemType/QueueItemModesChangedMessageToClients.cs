/*
 * Collects the new mode of each direct cost schedule item whose item type changes and sends them
 * to clients in a single message per handler instance. The first fact queues the message on the
 * unit of work and hands it this handler's dictionary. Every fact, including the first, then
 * writes its item's mode into that same dictionary.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemType
{
    public class QueueItemModesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemItemTypeChanged>, IHandleFacts
    {
        private bool _messageQueued;
        /// <summary>
        /// Keyed by item id, so a second change to the same item replaces the earlier mode instead
        /// of adding an entry.
        /// </summary>
        private readonly Dictionary<Guid, CostScheduleItemMode> _modeByItemId = new Dictionary<Guid, CostScheduleItemMode>();
        public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemItemTypeChanged fact)
        {
            // The flag limits this instance to one queued message, however many items change.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemModesChangedMessage(fact.ProjectId){ModesById = _modeByItemId});
                _messageQueued = true;
            }

            // This runs after queuing, so the first fact's entry is written into the dictionary
            // after it has been handed to the message.
            _modeByItemId[fact.Item.Id] = fact.Item.Mode;
        }
    }
}
