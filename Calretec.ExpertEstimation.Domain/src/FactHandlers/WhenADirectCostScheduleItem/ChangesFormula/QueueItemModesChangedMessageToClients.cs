/*
 * Reacts to a formula change by sending clients the item's resulting mode. The first fact queues
 * one DirectCostScheduleItemModesChangedMessage with the project id and this handler's dictionary,
 * and every fact then records the item's current Mode there.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesFormula
{
    public class QueueItemModesChangedMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemFormulaChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, CostScheduleItemMode> _modeByItemId = new Dictionary<Guid, CostScheduleItemMode>();

        public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemFormulaChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemModesChangedMessage(fact.ProjectId)
                    {
                        ModesById = _modeByItemId,
                    });
                _messageQueued = true;
            }

            // Mode is read from the item after the formula change. The last fact for an item
            // decides its entry.
            _modeByItemId[fact.Item.Id] = fact.Item.Mode;
        }
    }
}
