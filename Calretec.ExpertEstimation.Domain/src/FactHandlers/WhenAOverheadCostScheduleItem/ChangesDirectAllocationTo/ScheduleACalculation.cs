using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDirectAllocationTo
{
	/// <summary>
	///     Queue a calculation for an overhead cost schedule item direct allocation to change.
	/// </summary>
	public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemDirectAllocatedToChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		/// <summary>
		/// Revenue calculation for the project, since the allocation target affects revenue-based
		/// allocations.
		/// </summary>
		public void Handle(OverheadCostScheduleItemDirectAllocatedToChanged fact)
		{
			//Direct allocations as percentages are multiplied by the expected revenue, so require a revenue calclation to take place
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule,
				false);
		}
	}
}
