/*
 * Whenever a comparison's selected subcontractor changes, this handler asks the unit of work to
 * schedule a subcontractor-comparisons calculation for the project.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesSelectedSubcontractorId
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorComparisonSelectedSubcontractorIdChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(SubcontractorComparisonSelectedSubcontractorIdChanged fact)
		{
			// The request is keyed by project and calculation type, not by comparison.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons);
		}
	}
}
