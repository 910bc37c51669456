/*
 * When a comparison's item list changes, asks the unit of work to schedule a subcontractor
 * comparisons calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesItems
{
	/// <summary>
	/// Queues a recalculation because the items covered by the comparison changed.
	/// </summary>
	public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorComparisonItemsChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(SubcontractorComparisonItemsChanged fact)
		{
			// Unlike the subcontractor-level handlers, no trailing false is passed, so this uses
			// the two-argument ScheduleCalculation call.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons);
		}
	}
}
