/*
 * Asks the unit of work to schedule a direct cost schedule calculation for the item whose item
 * state changed. It passes a one-element id array and an extra false argument, whose effect the
 * unit of work decides.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemState
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemItemStateChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemItemStateChanged fact)
		{
			// Called once for each fact, with no batching across items.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, new[] { fact.Item.Id }, false);
		}
	}
}
