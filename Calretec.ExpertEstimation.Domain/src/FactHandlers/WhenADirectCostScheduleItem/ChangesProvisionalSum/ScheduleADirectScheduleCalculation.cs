/*
 * Schedules a direct cost schedule calculation for the project whenever an item's provisional sum
 * changes, naming only that item.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesProvisionalSum
{
	public class ScheduleADirectScheduleCalculation : EventHandlerBase, IHandle<DirectCostScheduleItemProvisionalSumChanged>
	{
		public ScheduleADirectScheduleCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemProvisionalSumChanged fact)
		{
			// The item id is passed on its own here, not wrapped in an array as in the other
			// handlers.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, fact.Item.Id);
		}
	}
}
