/*
 * Subscribes to MatrixItemVerticalChanged facts. Its Handle method contains no statements, so this
 * handler schedules no calculation.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesVertical
{
    public class ScheduleMatrixItemCalculations :
        EventHandlerBase,
        IHandle<MatrixItemVerticalChanged>
    {
        public ScheduleMatrixItemCalculations(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {

        }

        public void Handle(MatrixItemVerticalChanged fact)
        {
        }
    }
}
