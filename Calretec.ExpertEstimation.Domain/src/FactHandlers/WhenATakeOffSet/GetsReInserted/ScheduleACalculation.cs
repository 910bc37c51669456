/*
 * Asks the unit of work to schedule a take-offs calculation for the project whenever a take-off
 * set is re-inserted.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsReInserted
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<TakeOffSetReInserted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffSetReInserted fact)
        {
            // The arguments are the same as in the paste and removal handlers. Only the project id
            // comes from the fact.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.TakeOffs, false);
        }
    }
}
