/*
 * On a matrix rename, collects the ids of every item in the renamed matrix and schedules one
 * matrix item calculation for that matrix covering them all.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.ChangesName
{
    public class ScheduleMatrixItemCalculations: EventHandlerBase, IHandle<MatrixNameChanged>
    {
        public ScheduleMatrixItemCalculations(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixNameChanged fact)
        {
            // ToArray fixes the id list at this moment. A matrix with no items still schedules a
            // calculation, with an empty id array.
            var matrixItemIds = fact.Matrix.MatrixItemList.Items.Select(mi => mi.Id).ToArray();
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, fact.Matrix.Id, matrixItemIds, false);
        }
    }
}
