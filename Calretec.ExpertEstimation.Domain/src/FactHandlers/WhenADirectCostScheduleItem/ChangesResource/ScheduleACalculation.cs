/*
 * Turns a resource-change fact for a direct cost schedule item into one scheduled calculation
 * request on the shared unit of work, carrying the project id, two combined calculation types and
 * the item's id.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesResource
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;


    /// <summary>
    /// A resource change recalculates only the affected item's schedule line and overhead
    /// allocations.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase,
                                        IHandle<DirectCostScheduleItemResourceChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemResourceChanged fact)
        {
            // Both calculation types are joined with a bitwise OR into one request, and the
            // one-element array names just this item rather than the whole project.
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                                           ScheduledCalculationType.DirectCostSchedule |
                                           ScheduledCalculationType.OverheadCostSchedule,
                                           new[] { fact.Item.Id });
        }
    }
}
