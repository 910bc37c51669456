/*
 * Handles ManagedDefinesUpdated by scheduling a calculation of the fact's calculation type for its
 * project, but only when the fact asks for one.
 */
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenManagedDefines.GetModified
{
    public class ScheduleCalculations: EventHandlerBase,
        IHandle<ManagedDefinesUpdated>,
        IHandleFacts
    {
        public ScheduleCalculations(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        { }

        public void Handle(ManagedDefinesUpdated fact)
        {
            // Facts with ScheduleCalculations set to false are ignored by this handler.
            if (!fact.ScheduleCalculations) return;
            
            UnitOfWork.ScheduleCalculation(fact.ProjectId, fact.CalculationType);
        }
    }
}
