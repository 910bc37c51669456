/*
 * Asks the unit of work to schedule a take-offs calculation for the project when take-off sets are
 * removed.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsRemoved
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<TakeOffSetsRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffSetsRemoved fact)
        {
            // Makes one call per fact, however many sets the fact lists.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.TakeOffs, false);
        }
    }
}
