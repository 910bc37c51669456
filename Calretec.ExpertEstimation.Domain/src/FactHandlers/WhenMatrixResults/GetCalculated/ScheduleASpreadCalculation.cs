/*
 * Reacts to a MatrixResultsCalculated fact by scheduling a Spread calculation for the fact's
 * project through the unit of work, so spreads follow new matrix results.
 */
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixResults.GetCalculated
{
    public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<MatrixResultsCalculated>
    {
        public ScheduleASpreadCalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixResultsCalculated fact) => UnitOfWork.ScheduleCalculation(
            fact.ProjectId,
            ScheduledCalculationType.Spread);
    }
}
