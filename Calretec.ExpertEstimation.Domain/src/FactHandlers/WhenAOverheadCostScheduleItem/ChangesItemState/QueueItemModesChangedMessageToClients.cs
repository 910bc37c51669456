/*
 * Records the mode of each overhead cost schedule item whose item state changes, and queues one
 * modes-changed message on the first fact this handler instance receives. That message gets the
 * handler's own dictionary instance, and every fact, the first included, then writes its item's
 * mode into that same instance. The message carries the project Id of the first fact only.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemState
{
    public class QueueItemModesChangedMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemStateChanged>
    {
        private bool                                               _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemMode> _modesById = new Dictionary<Guid, CostScheduleItemMode>();

        public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemStateChanged fact)
        {
            // Queue the message the first time
            if (!_messageQueued)
            {
                // At this point the dictionary is still empty, because the first fact's entry is
                // written only after queueing; the field instance itself is assigned, not a filled
                // copy.
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemModesChangedMessage(fact.ProjectId)
                                        {
                                            ModesById = _modesById
                                        });
                _messageQueued = true;
            }

            // Keyed by item Id, so a repeat fact for the same item overwrites its entry and the
            // last mode wins.
            _modesById[fact.Item.Id] = fact.Item.Mode;
        }
    }
}
