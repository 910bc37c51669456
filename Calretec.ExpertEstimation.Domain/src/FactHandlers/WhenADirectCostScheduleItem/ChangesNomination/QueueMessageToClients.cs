/*
 * Collects nomination changes of direct cost schedule items into one bulk message to clients per
 * handler instance. The first fact queues the message carrying this handler's dictionary. Each
 * fact then stores a DTO of its item's nomination settings in that dictionary, keyed by item id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesNomination
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<DirectCostScheduleItemNominationChanged>, IHandleFacts
    {
        private bool _messageQueued;
        /// <summary>
        /// Item id to the nomination settings of that item as read when its fact was handled.
        /// </summary>
        private readonly Dictionary<Guid, DirectCostScheduleItemNominationChangedDto> _changedItems= new Dictionary<Guid, DirectCostScheduleItemNominationChangedDto>();
        public QueueMessageToClients(IUnitOfWork unitOfWork)
           : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemNominationChanged fact)
        {
            // Only the first fact queues the message; later facts just add entries to the
            // dictionary it was given.
            if (!_messageQueued)
            {
                var msg = new BulkDirectCostSchedItemNominationChangedMessage(fact.ProjectId){ChangedItems = _changedItems};
                UnitOfWork.QueueMessage(msg);
                _messageQueued = true;
            }

            // The DTO takes the nomination type and value, the locked sell rate, six flags for
            // which spreads the item receives, and the zero sell text, all read from the item
            // carried by the fact.
            var item = fact.DirectCostScheduleItem;

            // A second nomination change for the same item in one handler instance overwrites
            // the earlier entry, so clients receive the latest nomination.
            _changedItems[item.Id] =
                new DirectCostScheduleItemNominationChangedDto(
                    item.NominationType,
                    item.NominationValue,
                    item.LockedSellRate,
                    item.ReceivesOverheadSpread,
                    item.ReceivesMarginSpread,
                    item.ReceivesPreAdjustmentSpread,
                    item.ReceivesPostAdjustmentSpread,
                    item.ReceivesHiddenItemSpread,
                    item.ReceivesRiskAndOpportunitiesSpread,
                    item.ZeroSellText);
        }
    }
}
