/*
 * Asks the unit of work to schedule an overhead cost schedule calculation for the project each
 * time an overhead item's cost estimate is updated.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesCostEstimate
{
	/// <summary>
	///     Queue a calculation for an overhead cost schedule item cost estimate change.
	/// </summary>
	public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemCostEstimateUpdated>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemCostEstimateUpdated fact)
		{
			// Only the changed item's id is passed, as a single value. The duration and quantity
			// handlers pass an array plus false instead.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule,
			                               fact.CostScheduleItem.Id);
		}
	}
}
