/*
 * Turns a bulk quantity change on cost schedule items into a single client message that maps each
 * item's id to its new quantity, and queues it on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostScheduleItem.ChangesQuantity
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<CostScheduleBulkQuantityChanged>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(CostScheduleBulkQuantityChanged fact)
		{
			var costScheduleItems = fact.CostScheduleItems;
			
			// With no items the handler returns before building anything, so no message is queued.
			if (costScheduleItems.Any() == false)
			{
				return;
			}

			var message = new CostScheduleBulkQuantityChangedMessage(fact.ProjectId)
			{
				ItemQuantityPair = costScheduleItems.ToDictionaryWithCapacity(item => item.Id, item => item.Quantity)
			};
			UnitOfWork.QueueMessage(message);
		}
	}
}
