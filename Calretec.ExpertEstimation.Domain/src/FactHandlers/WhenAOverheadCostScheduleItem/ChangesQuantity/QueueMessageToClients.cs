using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    /// <summary>
    /// Fact handler for the QuantityChanged fact when the item is on the overhead cost schedule.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<Facts.CostSchedule.Overhead.OverheadCostScheduleItemQuantityChanged>
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
        #endregion

		#region Event handling

		/// <summary>
		/// Handles a QuantityChanged event for an item on the overhead cost schedule.
		/// </summary>
		/// <param name="fact"></param>
		public void Handle(Facts.CostSchedule.Overhead.OverheadCostScheduleItemQuantityChanged fact)
        {
            // Only one message is queued per handler instance. Later facts just update the
            // dictionary that the queued message already holds.
            if (!_messageQueued)
            {
                // The message is handed the dictionary instance itself, so entries added after
                // queueing appear in it too, as long as it is read after this handler is done.
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemIsEligibleForProrataChangedMessage(fact.ProjectId)
				{
                    EligibleForProRataByItemId = _eligibleForProRataByItemId
				});
                // Set right after queueing so the next fact on this instance skips straight to
                // recording its item.
                _messageQueued = true;
            }
            // Keyed by item id, so a repeated fact for the same item overwrites the earlier flag
            // and the latest value wins.
            _eligibleForProRataByItemId[fact.Item.Id] = fact.Item.IsEligibleForProrata;
        }

        /// <summary>
        /// One entry per item id. This same instance is shared with the queued message.
        /// </summary>
        private readonly Dictionary<Guid, bool> _eligibleForProRataByItemId = new Dictionary<Guid, bool>();

		/// <summary>
		/// Field indicating if the message has been queued already.
		/// </summary>
		private bool _messageQueued;
		#endregion
	}
}
