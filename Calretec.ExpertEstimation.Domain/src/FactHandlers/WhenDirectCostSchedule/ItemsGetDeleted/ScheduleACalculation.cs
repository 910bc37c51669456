using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    /// <summary>
    /// Recalculates the direct cost schedule after items are removed: their parents' totals and
    /// the project total lose them, and their results are dropped; the stages after it (the
    /// spread among them) follow from its results.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // Passes false as the third flag, as the insert handler also does.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, false);
        }
    }
}
