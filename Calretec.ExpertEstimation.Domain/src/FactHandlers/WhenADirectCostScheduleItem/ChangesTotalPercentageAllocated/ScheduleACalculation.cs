/*
 * Requests a recalculation for the project whenever a direct cost schedule item's total percentage
 * allocated changes.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesTotalPercentageAllocated
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;


    public class ScheduleACalculation : EventHandlerBase,
                                        IHandle<DirectCostScheduleItemTotalPercentageAllocatedChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemTotalPercentageAllocatedChanged fact)
        {
            // The two calculation kinds are combined with bitwise OR, so one call asks for both
            // the direct cost schedule and the server policies. Each fact makes its own call.
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                                           ScheduledCalculationType.DirectCostSchedule |
                                           ScheduledCalculationType.ServerPolicies);
        }
    }
}
