using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesEligibilityForProRata
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item eligible for pro rata values.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemIsEligibleForProrataChanged>
	{
		/// <summary>
		/// The queued message references this dictionary, so later facts update what it sends. A
		/// repeated item id overwrites rather than duplicates.
		/// </summary>
		private readonly Dictionary<Guid, bool> _eligibleForProRataByItemId = new Dictionary<Guid, bool>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemIsEligibleForProrataChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(
					new OverheadCostScheduleItemIsEligibleForProrataChangedMessage(fact.ProjectId)
					{
						EligibleForProRataByItemId = _eligibleForProRataByItemId
					});
				// Later facts skip queueing and only update the shared dictionary, giving one
				// message per handler instance.
				_messageQueued = true;
			}

			//Update the value to be sent
			_eligibleForProRataByItemId[fact.ItemId] = fact.IsEligibleForProrata;
		}
	}
}
