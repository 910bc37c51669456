/*
 * When a code set's inherit-allocations mode changes, schedules a code allocation calculation for
 * the project. The calculation is limited to that one code set, passed as a single-element id
 * array.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.ChangesInheritAllocationsMode
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<CodeSetInheritAllocationsModeChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetInheritAllocationsModeChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                ScheduledCalculationType.CodeAllocation,
                new[] { fact.CodeSet.Id });
        }
    }
}
