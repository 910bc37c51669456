/*
 * Collects the quantity changes of overhead schedule items into a single client message per
 * handler instance. That message holds each item's quantity and a flag saying whether ineligible
 * cost estimate lines exist for it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    public class QueueItemQuantityChangedMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemQuantityChanged>
    {
        public QueueItemQuantityChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemQuantityChanged fact)
        {
            // The message is queued on the first fact and holds references to the two
            // dictionaries, so later facts only add entries to them.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemQuantitiesChangedMessage(fact.ProjectId)
                    {
                        QuantitiesByItemId = _quantitiesByItemId,
                        IneligibleCostEstimateLinesExistByItemId = _ineligibleCostEstimateLinesExistByItemId
                    }
                );
                _messageQueued = true;
            }

            // The value is keyed by item id, so the last fact for an item wins. For example,
            // quantities of 5 and then 7 for one item leave 7. The quantity may be null.
            _quantitiesByItemId[fact.Item.Id] = fact.Item.Quantity;
            _ineligibleCostEstimateLinesExistByItemId[fact.Item.Id] = fact.IneligibleCostEstimateLinesExist;
        }

        private bool _messageQueued;
        /// <summary>
        /// This dictionary and the one below are shared with the queued message, which is why they
        /// are created once and are never replaced.
        /// </summary>
        private readonly Dictionary<Guid, decimal?> _quantitiesByItemId = new Dictionary<Guid, decimal?>();
        private readonly Dictionary<Guid, bool> _ineligibleCostEstimateLinesExistByItemId = new Dictionary<Guid, bool>();
    }
}
