/*
 * When spread results change, schedules two follow-up calculations for the project on the unit of
 * work: code allocation, then metrics. No calculation runs inside this handler; it only records
 * the requests.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadResults;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadResults.Change
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<SpreadResultsChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(SpreadResultsChanged fact)
        {
            this.UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CodeAllocation);
            this.UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
        }
    }
}
