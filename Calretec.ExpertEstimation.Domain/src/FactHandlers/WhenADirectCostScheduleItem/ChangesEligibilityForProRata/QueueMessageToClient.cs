/*
 * Collects pro-rata eligibility changes of direct cost schedule items into one
 * DirectCostScheduleItemIsEligibleForProrataChangedMessage per handler instance. The first fact
 * queues the message with the project id and this handler's dictionary, and each fact then stores
 * its flag in that dictionary; no later fact queues again.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesEligibilityForProRata
{
    public class QueueMessageToClient :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemIsEligibleForProrataChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, bool> _eligibleForProRataByItemId= new Dictionary<Guid, bool>();

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemIsEligibleForProrataChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemIsEligibleForProrataChangedMessage(
                        fact.ProjectId)
                    {
                        EligibleForProRataByItemId = _eligibleForProRataByItemId,
                    });
                _messageQueued = true;
            }

            // Unlike its siblings, this handler takes both key and value straight from the fact
            // (ItemId, IsEligibleForProrata) rather than from an item object. A later fact for the
            // same id overwrites the earlier flag.
            _eligibleForProRataByItemId[fact.ItemId] = fact.IsEligibleForProrata;
        }
    }
}
