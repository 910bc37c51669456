/*
 * Requests direct and overhead cost schedule calculations whenever a user column value changes on
 * a direct cost schedule item.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesUserColumnValue
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;


    public class ScheduleACalculation : EventHandlerBase,
                                        IHandle<DirectCostScheduleItemUserColumnValueChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemUserColumnValueChanged fact)
        {
            // Passes an array holding only the changed item's id alongside the project. Each fact
            // makes its own call, so three changes give three requests.
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                                           ScheduledCalculationType.DirectCostSchedule |
                                           ScheduledCalculationType.OverheadCostSchedule,
                                           new[] { fact.Item.Id });
        }
    }
}
