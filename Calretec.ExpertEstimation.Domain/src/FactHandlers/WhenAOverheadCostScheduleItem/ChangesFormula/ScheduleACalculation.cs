/*
 * Each time an overhead cost schedule item's formula changes, asks the unit of work to schedule an
 * overhead cost schedule calculation for that item alone, passing false as the last argument. The
 * handler holds no state, so each fact produces its own request.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesFormula
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<OverheadCostScheduleItemFormulaChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemFormulaChanged fact)
        {
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.OverheadCostSchedule,
                new[] { fact.Item.Id },
                false);
        }
    }
}
