/*
 * Collects exclude-from-project changes of direct cost schedule items into one
 * DirectCostScheduleItemExcludedFromProjectsChangedMessage per handler instance. The first fact
 * queues the message with the project id and this handler's dictionary, and every fact then
 * records the item's ExcludedFromProject flag there instead of queuing again.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesExcludeFromProject
{
    public class QueueExcludedChangedMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemExcludeFromProjectChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, bool> _excludedValuesByItemId = new Dictionary<Guid, bool>();

        public QueueExcludedChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemExcludeFromProjectChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemExcludedFromProjectsChangedMessage(fact.ProjectId)
                    {
                        ExcludedValuesByItemId = _excludedValuesByItemId,
                    });
                _messageQueued = true;
            }

            // The value is read from the item, not from the fact. Repeated facts for the same item
            // overwrite the flag, so only the last reading remains.
            _excludedValuesByItemId[fact.Item.Id] = fact.Item.ExcludedFromProject;
        }
    }
}
