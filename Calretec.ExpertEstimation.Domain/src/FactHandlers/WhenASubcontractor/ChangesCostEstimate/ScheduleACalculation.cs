/*
 * Responds to a change in a subcontractor's cost estimate by asking the unit of work to schedule a
 * subcontractor comparisons calculation for the fact's project. Nothing is computed here.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ChangesCostEstimate
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorCostEstimateChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorCostEstimateChanged fact)
        {
            // Every scheduling handler shown here passes this same calculation type and false
            // flag.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
        }
    }
}
