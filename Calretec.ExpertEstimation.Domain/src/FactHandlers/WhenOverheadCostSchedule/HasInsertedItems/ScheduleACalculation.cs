/*
 * Any insertion of overhead cost schedule items schedules an OverheadCostSchedule calculation for
 * the project on the unit of work. The inserted items are not read; only the fact's project id is
 * used.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.HasInsertedItems
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemsInserted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemsInserted fact) => UnitOfWork.ScheduleCalculation(
            fact.ProjectId,
            ScheduledCalculationType.OverheadCostSchedule);
    }
}
