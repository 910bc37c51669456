/*
 * Schedules a direct cost schedule calculation for the project when a direct item's cost estimate
 * is updated, passing just that item's id through a three-argument overload rather than the
 * array-and-flag form used for anticipated value changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesCostEstimate
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemCostEstimateUpdated>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemCostEstimateUpdated fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, fact.CostScheduleItem.Id);
		}
	}
}
