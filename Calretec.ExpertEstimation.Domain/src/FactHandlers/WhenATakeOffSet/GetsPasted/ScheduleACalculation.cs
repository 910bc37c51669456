/*
 * Asks the unit of work to schedule a take-offs calculation for the project whenever a take-off
 * set is pasted.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsPasted
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<TakeOffSetPasted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffSetPasted fact)
        {
            // Only the project id is read from the fact. The pasted set itself is not inspected.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.TakeOffs, false);
        }
    }
}
