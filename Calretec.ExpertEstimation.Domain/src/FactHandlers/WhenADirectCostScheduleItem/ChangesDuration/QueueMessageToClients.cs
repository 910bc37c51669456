/*
 * Gathers duration changes of direct cost schedule items into a single
 * DirectCostScheduleItemDurationsChangedMessage per handler instance. The message is queued on the
 * first fact with the project id and this handler's duration dictionary, and later facts keep
 * filling that dictionary rather than queuing again.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDuration
{
    public class QueueMessageToClients : 
        EventHandlerBase, 
        IHandle<DirectCostScheduleItemDurationChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, decimal?> _durationsByItemId = new Dictionary<Guid, decimal?>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemDurationChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemDurationsChangedMessage(fact.ProjectId)
                    {
                        DurationsByItemId = _durationsByItemId,
                    });
                _messageQueued = true;
            }

            // This runs after queuing, so on the first call the dictionary is still empty when it
            // is handed over. A second fact for the same item overwrites the first and keeps the
            // latest Duration, which may be null.
            _durationsByItemId[fact.Item.Id] = fact.Item.Duration;
        }
    }
}
