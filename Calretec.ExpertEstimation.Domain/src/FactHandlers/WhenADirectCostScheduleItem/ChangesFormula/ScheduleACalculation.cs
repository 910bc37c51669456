/*
 * Requests a direct cost schedule calculation for just the item whose formula changed, making a
 * separate call for every fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesFormula
{
    public class ScheduleACalculation :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemFormulaChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemFormulaChanged fact)
        {
            // The id array holds only this item; this handler does no batching or de-duplication.
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.DirectCostSchedule,
                new Guid[] { fact.Item.Id });
        }
    }
}
