/*
 * Handles MatrixDefinesUpdated by scheduling a MatrixItems calculation for the project, passing
 * the id of the matrix whose defines changed.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixDefines.GetUpdated
{
    public class ScheduleMatrixItemCalculations: EventHandlerBase,
        IHandle<MatrixDefinesUpdated>,
        IHandleFacts
    {
        public ScheduleMatrixItemCalculations(
            IUnitOfWork unitOfWork
        )
            : base(unitOfWork)
        { }
        
        public void Handle(MatrixDefinesUpdated fact)
        {
            // Every fact schedules a calculation, because no condition on the fact is checked
            // here.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems,
                fact.MatrixId
            );
        }
    }
}
