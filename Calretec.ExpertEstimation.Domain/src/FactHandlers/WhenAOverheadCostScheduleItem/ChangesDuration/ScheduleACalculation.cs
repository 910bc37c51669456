/*
 * Asks the unit of work to schedule an overhead cost schedule calculation each time an overhead
 * item's duration changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDuration
{
	/// <summary>
	///     Queue a calculation for an overhead cost schedule item duration change.
	/// </summary>
	public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemDurationChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemDurationChanged fact)
		{
			// Scope is the changed item alone, passed as a one-element array. The trailing false
			// is passed as it stands, and its meaning belongs to ScheduleCalculation.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule,
				new[] { fact.Item.Id }, false);
		}
	}
}
