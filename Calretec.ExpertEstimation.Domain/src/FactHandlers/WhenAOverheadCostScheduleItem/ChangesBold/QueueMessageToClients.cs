using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesBold
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item bolds.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemBoldChanged>
	{
		/// <summary>
		/// Shared by reference with the queued message. The last bold state per item wins.
		/// </summary>
		private readonly Dictionary<Guid, bool> _boldsById = new Dictionary<Guid, bool>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemBoldChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new OverheadCostScheduleItemBoldsChangedMessage(fact.ProjectId)
				{
					BoldsById = _boldsById
				});
				// One bolds message per handler instance, however many facts arrive.
				_messageQueued = true;
			}

			//Update the value to be sent
			_boldsById[fact.Item.Id] = fact.Item.Bold;
		}
	}
}
