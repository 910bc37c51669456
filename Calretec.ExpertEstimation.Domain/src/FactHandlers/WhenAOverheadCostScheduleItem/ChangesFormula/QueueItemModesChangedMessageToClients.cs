/*
 * When an overhead cost schedule item's formula changes, gathers each affected item's mode into
 * one message queued for clients. The message is queued on the first fact with this handler's
 * still-empty dictionary. Every fact, the first included, then stores its item's mode under the
 * item id, overwriting any earlier mode for that id.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesFormula
{
    public class QueueItemModesChangedMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemFormulaChanged>
    {
        /// <summary>
        /// Never reset, so only the first fact queues the message.
        /// </summary>
        private bool _messageQueued;

        private readonly Dictionary<Guid, CostScheduleItemMode> _modesById = new Dictionary<Guid, CostScheduleItemMode>();

        public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemFormulaChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemModesChangedMessage(fact.ProjectId)
                {
                    ModesById = _modesById
                });

                _messageQueued = true;
            }

            _modesById[fact.Item.Id] = fact.Item.Mode;
        }
    }
}
