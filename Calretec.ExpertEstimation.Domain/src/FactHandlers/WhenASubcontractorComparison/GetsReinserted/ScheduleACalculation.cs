/*
 * When comparisons are reinserted, this handler schedules a subcontractor-comparisons calculation
 * for the project, exactly as a change of selected subcontractor does.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsReinserted
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorComparisonsReinserted>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(SubcontractorComparisonsReinserted fact)
		{
			// One request is made per fact, however many comparisons the fact holds.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons);
		}
	}
}
