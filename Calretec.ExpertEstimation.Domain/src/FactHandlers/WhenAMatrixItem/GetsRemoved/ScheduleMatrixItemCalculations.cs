/*
 * When matrix items are deleted, schedules a matrix item calculation for the matrix they were
 * removed from.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.GetsRemoved
{
    public class ScheduleMatrixItemCalculations: EventHandlerBase, IHandle<MatrixItemsDeleted> 
    {
        public ScheduleMatrixItemCalculations(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixItemsDeleted fact)
        {
            // Only the matrix id is passed, not the deleted item ids, unlike the handlers that
            // list specific items.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, fact.MatrixId);
        }
    }
}
