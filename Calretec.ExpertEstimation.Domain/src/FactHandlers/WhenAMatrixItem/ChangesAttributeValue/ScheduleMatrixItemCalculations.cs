/*
 * Reacts to a matrix item attribute value change by giving the unit of work a MatrixItems
 * calculation keyed by project, matrix and item id. The fact carries the matrix id itself, so no
 * repository lookup is needed.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesAttributeValue
{
    /// <summary>
    /// An attribute value change schedules a recalculation of just that item.
    /// </summary>
    public class ScheduleMatrixItemCalculations :
        EventHandlerBase,
        IHandle<MatrixItemAttributeValueChanged>
    {
        public ScheduleMatrixItemCalculations(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        public void Handle(MatrixItemAttributeValueChanged fact)
        {
            // The one-element array limits the calculation to the changed item, not every item in
            // the matrix.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, fact.MatrixId, new[] { fact.MatrixItemId });
        }
    }
}
