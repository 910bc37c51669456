/*
 * Schedules a spread calculation for the project whenever a direct cost schedule item's quantity
 * changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
	public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<DirectCostScheduleItemQuantityChanged>
	{
		public ScheduleASpreadCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemQuantityChanged fact)
		{
			// No item ids are passed, so the request names only the project and calculation type.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread);
		}
	}
}
