using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem
	.ChangesDirectPercentageAllocation
{
	/// <summary>
	///     Queue a calculation for an overhead cost schedule item direct percentage allocation change.
	/// </summary>
	public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemDirectPercentageAllocatedChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		/// <summary>
		/// The whole project revenue calculation is scheduled, not one item, because percentages
		/// depend on expected revenue.
		/// </summary>
		public void Handle(OverheadCostScheduleItemDirectPercentageAllocatedChanged fact)
		{
			//Direct allocations as percentages are multiplied by the expected revenue, so require a revenue calclation to take place
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule,
				false);
		}
	}
}
