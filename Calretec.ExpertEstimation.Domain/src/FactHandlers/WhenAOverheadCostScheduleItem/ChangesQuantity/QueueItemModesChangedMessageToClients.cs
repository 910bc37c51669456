/*
 * Gathers the current mode of each overhead schedule item whose quantity changed and sends them to
 * clients in one message. The message is queued on the first fact with the dictionary that every
 * later fact keeps filling.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    public class QueueItemModesChangedMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemQuantityChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemMode> _modesById = new Dictionary<Guid, CostScheduleItemMode>();
      
        public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemQuantityChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemModesChangedMessage(fact.ProjectId) { ModesById = _modesById });
                _messageQueued = true;
            }

            // The mode is read from the item after the change. For a repeated item id the last
            // fact wins.
            _modesById[fact.Item.Id] = fact.Item.Mode;
        }
    }
}
