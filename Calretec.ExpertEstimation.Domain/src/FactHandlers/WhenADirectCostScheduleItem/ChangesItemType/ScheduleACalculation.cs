/*
 * Asks the unit of work to schedule a direct cost schedule calculation for the item whose type
 * changed. It passes a one-element id array and an extra false argument.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemType
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemItemTypeChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemItemTypeChanged fact)
		{
			// Each fact produces its own request, and any merging of requests is left to the unit
			// of work.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, new[] { fact.Item.Id }, false);
		}
	}
}
