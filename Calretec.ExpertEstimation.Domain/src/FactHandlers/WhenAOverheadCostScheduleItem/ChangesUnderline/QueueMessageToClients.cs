/*
 * Collects the underline flag of each changed overhead schedule item and sends all of them to
 * clients in one message. The message is queued on the first fact and holds the dictionary that
 * later facts add to.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUnderline
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemUnderlineChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, bool> _underlinesById = new Dictionary<Guid, bool>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemUnderlineChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemUnderlinesChangedMessage(fact.ProjectId) { UnderlinesById = _underlinesById });
                _messageQueued = true;
            }

            // Keyed by item id, so repeated changes to one item leave only its final flag.
            _underlinesById[fact.Item.Id] = fact.Item.Underline;
        }
    }
}
