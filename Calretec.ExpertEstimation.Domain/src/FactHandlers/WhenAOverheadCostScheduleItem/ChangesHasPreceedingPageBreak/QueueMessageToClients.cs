/*
 * Collects the preceding-page-break flag of each overhead cost schedule item whose flag changed
 * and sends the flags to clients as one queued message. On the first fact, the message is queued
 * with this handler's empty dictionary. Every fact then stores its item's current flag in that
 * dictionary under the item id, and a repeated id replaces the earlier value.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesHasPreceedingPageBreak
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemHasPreceedingPageBreakChanged>
    {
        private bool _messageQueued;

        private readonly Dictionary<Guid, bool> _pageBreaksById = new Dictionary<Guid, bool>();

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemHasPreceedingPageBreakChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemPageBreaksChangedMessage(fact.ProjectId)
                {
                    PageBreaksById = _pageBreaksById
                });

                _messageQueued = true;
            }

            _pageBreaksById[fact.Item.Id] = fact.Item.HasPrecedingPageBreak;
        }
    }
}
