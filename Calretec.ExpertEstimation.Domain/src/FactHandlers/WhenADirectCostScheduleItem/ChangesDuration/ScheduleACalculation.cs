/*
 * On a direct item's duration change, this schedules a direct cost schedule calculation through
 * the unit of work, scoped to that item's id alone. Nothing is computed here.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDuration
{
    /// <summary>
    /// A duration change schedules a recalculation of the item's dependents.
    /// </summary>
    public class ScheduleACalculation :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemDurationChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemDurationChanged fact)
        {
            // No trailing boolean is passed here, unlike the four-argument form some other
            // handlers use.
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.DirectCostSchedule,
                new Guid[] { fact.Item.Id });
        }
    }
}
