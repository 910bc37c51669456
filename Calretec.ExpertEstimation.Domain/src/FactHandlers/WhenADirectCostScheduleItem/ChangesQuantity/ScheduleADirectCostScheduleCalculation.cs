/*
 * Schedules a direct cost schedule calculation for the project whenever an item's quantity
 * changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
	public class ScheduleADirectCostScheduleCalculation : EventHandlerBase, IHandle<DirectCostScheduleItemQuantityChanged>
	{
		public ScheduleADirectCostScheduleCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemQuantityChanged fact)
		{
			// Only the changed item's id is passed, and each fact makes its own scheduling call.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, new[] { fact.Item.Id });
		}
	}
}
