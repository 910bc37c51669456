/*
 * Records the weighting of each overhead cost schedule item whose weighting changes, and queues
 * one weightings-changed message on the first fact this handler instance receives. The message is
 * given the handler's dictionary instance, which every fact, the first included, then writes into.
 * It carries the first fact's project Id only.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemWeighting
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemWeightingChanged>
    {
        private bool                                                   _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemWeighting> _itemWeightingsById = new Dictionary<Guid, CostScheduleItemWeighting>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemWeightingChanged fact)
        {
            // Queue the message the first time
            if (!_messageQueued)
            {
            // The dictionary is empty when assigned here; the first fact's weighting is written
            // after this block.
            UnitOfWork.QueueMessage(new OverheadCostScheduleItemItemWeightingsChangedMessage(fact.ProjectId)
                                    {
                                        ItemWeightingsByItemId = _itemWeightingsById
                                    });
                _messageQueued = true;
            }

            // Keyed by item Id with indexer assignment, so a repeat fact for the same item
            // overwrites its weighting.
            _itemWeightingsById[fact.Item.Id] = fact.Item.ItemWeighting;
        }
    }
}
