/*
 * When a direct item's percentage allocation changes, schedules an overhead cost schedule
 * calculation for the whole project with no item ids and a false flag, the same call made when its
 * allocation target changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDirectPercentageAllocation
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemDirectPercentageAllocatedChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemDirectPercentageAllocatedChanged fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, false);
		}
	}
}
