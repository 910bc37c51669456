/*
 * Collects preceding-page-break changes of direct cost schedule items into one
 * DirectCostScheduleItemPageBreaksChangedMessage per handler instance. The first fact queues it
 * with the project id and this handler's dictionary, and every fact then records the item's
 * page-break flag there instead of queuing again.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesHasPreceedingPageBreak
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemHasPreceedingPageBreakChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, bool> _pageBreaksById = new Dictionary<Guid, bool>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemHasPreceedingPageBreakChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemPageBreaksChangedMessage(fact.ProjectId)
                    {
                        PageBreaksById = _pageBreaksById,
                    });
                _messageQueued = true;
            }

            // The value is the item's HasPrecedingPageBreak read at handling time. A second fact
            // for the same item overwrites the first.
            _pageBreaksById[fact.Item.Id] = fact.Item.HasPrecedingPageBreak;
        }
    }
}
