/*
 * Schedules a matrix item recalculation for only the renamed item when a MatrixItemNameChanged
 * fact is handled.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesName
{
    public class ScheduleMatrixItemCalculations :
        EventHandlerBase,
        IHandle<MatrixItemNameChanged>
    {
        public ScheduleMatrixItemCalculations(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        public void Handle(MatrixItemNameChanged fact)
        {
            // The matrix id is taken directly from the fact, and the item set is a one-element
            // array holding the renamed item's id.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, fact.MatrixId, new[] { fact.MatrixItemId });
        }
    }
}
