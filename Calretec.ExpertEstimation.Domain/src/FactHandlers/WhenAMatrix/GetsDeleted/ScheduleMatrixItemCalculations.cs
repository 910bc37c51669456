/*
 * When matrices are deleted, schedules one matrix item calculation for the project, keyed by the
 * ids of all the deleted matrices.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.GetsDeleted
{
    public class ScheduleMatrixItemCalculations: EventHandlerBase, IHandle<MatrixesDeleted> 
    {
        public ScheduleMatrixItemCalculations(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixesDeleted fact)
        {
            // The ids of every matrix in the fact go into one array, so a batch delete produces
            // one scheduled calculation, not one per matrix.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, fact.Matrixes.Select(m => m.Id).ToArray(), false);
        }
    }
}
