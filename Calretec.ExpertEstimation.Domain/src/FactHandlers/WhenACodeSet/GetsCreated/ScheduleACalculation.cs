/*
 * When a code set is added, schedules a code allocation calculation for the project restricted to
 * the new code set's id, passed as a one-element array.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.GetsCreated
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<CodeSetAdded>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetAdded fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                ScheduledCalculationType.CodeAllocation,
                new[] { fact.CodeSet.Id });
        }
    }
}
