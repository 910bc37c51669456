/*
 * Schedules a direct cost schedule calculation for the project when an item's parent or effective
 * parent changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesParent
{
	public class ScheduleACalculation : EventHandlerBase,
		IHandle<DirectCostScheduleItemParentIdChanged>, IHandle<DirectCostScheduleItemEffectiveParentIdChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemParentIdChanged fact)
		{
			// Both the moved item and the parent it left are listed, so the old parent is part of
			// the recalculation as well.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, new[] { fact.CostScheduleItem.Id, fact.FromParentId });
		}

		public void Handle(DirectCostScheduleItemEffectiveParentIdChanged fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, new[] { fact.CostScheduleItem.Id, fact.FromEffectiveParentId });
		}
	}
}
