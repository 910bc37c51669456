/*
 * Asks the unit of work for a direct cost schedule calculation covering just the item whose
 * exclude-from-project setting changed, one request per fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesExcludeFromProject
{
    public class ScheduleACalculation :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemExcludeFromProjectChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemExcludeFromProjectChanged fact)
        {
            // Each fact makes its own call with a one-element id array; this handler does not
            // merge repeated requests.
            UnitOfWork.ScheduleCalculation(
                fact.ProjectId,
                ScheduledCalculationType.DirectCostSchedule,
                new Guid[] { fact.Item.Id });
        }
    }
}
