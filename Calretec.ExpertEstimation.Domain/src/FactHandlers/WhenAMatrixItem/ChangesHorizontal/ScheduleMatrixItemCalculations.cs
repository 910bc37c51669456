/*
 * Subscribes to MatrixItemHorizontalChanged facts. Its Handle method contains no statements, so
 * this handler schedules no calculation.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesHorizontal
{
    public class ScheduleMatrixItemCalculations :
        EventHandlerBase,
        IHandle<MatrixItemHorizontalChanged>
    {
        public ScheduleMatrixItemCalculations(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {

        }

        public void Handle(MatrixItemHorizontalChanged fact)
        {
        }
    }
}
