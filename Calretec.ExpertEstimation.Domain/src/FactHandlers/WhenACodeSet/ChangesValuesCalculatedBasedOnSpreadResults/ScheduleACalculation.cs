/*
 * When the flag for calculating a code set's values from spread results changes, schedules a code
 * allocation calculation for the project covering only that code set, passed as a single-element
 * id array.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.ChangesValuesCalculatedBasedOnSpreadResults
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<CodeSetSetValuesCalculatedBasedOnSpreadResultsChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetSetValuesCalculatedBasedOnSpreadResultsChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                ScheduledCalculationType.CodeAllocation,
                new[] { fact.CodeSet.Id });
        }
    }
}
