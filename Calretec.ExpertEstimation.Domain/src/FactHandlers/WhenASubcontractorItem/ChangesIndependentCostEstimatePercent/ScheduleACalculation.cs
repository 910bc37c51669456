/*
 * When a subcontractor item's independent cost estimate percent changes, asks the unit of work to
 * schedule a subcontractor-comparisons calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.ChangesIndependentCostEstimatePercent
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorItemIndependentCostEstimatePercentChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorItemIndependentCostEstimatePercentChanged fact)
        {
            // Only the project id is passed, so the scheduled calculation covers subcontractor
            // comparisons for the whole project.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);            
        }
    }
}
