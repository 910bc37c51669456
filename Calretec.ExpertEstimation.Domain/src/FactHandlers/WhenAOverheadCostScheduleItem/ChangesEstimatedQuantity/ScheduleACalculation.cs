/*
 * Asks the unit of work to schedule an overhead cost schedule calculation for the project each
 * time an overhead item's estimated quantity changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesEstimatedQuantity
{
	/// <summary>
	///     Queue a calculation for an overhead cost schedule item estimated quantity change.
	/// </summary>
	public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemEstimatedQuantityChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemEstimatedQuantityChanged fact)
		{
			// Same call shape as the duration handler: the changed item's id goes in a one-element
			// array, followed by false, whose effect ScheduleCalculation decides.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule,
				new[] { fact.Item.Id }, false);
		}
	}
}
