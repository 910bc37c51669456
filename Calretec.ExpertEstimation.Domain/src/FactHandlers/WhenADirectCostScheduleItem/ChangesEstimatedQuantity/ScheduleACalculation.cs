/*
 * On a direct item's estimated quantity change, this queues a direct cost schedule calculation
 * through the unit of work. Its scope is a one-element array holding the item's id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesEstimatedQuantity
{
    /// <summary>
    /// Dependents of the item are recalculated because their values can rest on its estimated
    /// quantity.
    /// </summary>
    public class ScheduleACalculation :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemEstimatedQuantityChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemEstimatedQuantityChanged fact)
        {
            // Each fact makes its own call, and this handler keeps no state between facts.
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.DirectCostSchedule,
                new Guid[] { fact.Item.Id });
        }
    }
}
