/*
 * Records the mode of each overhead cost schedule item whose item type changes, and queues one
 * modes-changed message on the first fact this handler instance receives. The message gets the
 * handler's dictionary instance, into which every fact, the first included, then writes its item's
 * mode. The message carries the project Id of the first fact only.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemType
{
    public class QueueItemModesChangedMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemTypeChanged>
    {
        private bool                                               _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemMode> _modesById = new Dictionary<Guid, CostScheduleItemMode>();

        public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemTypeChanged fact)
        {
            // Queue the message the first time
            if (!_messageQueued)
            {
                // The dictionary assigned here is still empty; the first fact's entry is written
                // only after this block.
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemModesChangedMessage(fact.ProjectId)
                                        {
                                            ModesById = _modesById
                                        });
                _messageQueued = true;
            }

            // Keyed by item Id, so a second type change for the same item overwrites its mode and
            // the last value wins.
            _modesById[fact.Item.Id] = fact.Item.Mode;
        }
    }
}
