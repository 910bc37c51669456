using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixResults.GetCalculated
{
    /// <summary>
    /// Any change in matrix results triggers a project-wide recalculation of the quotation
    /// comparisons.
    /// </summary>
    public class ScheduleAQuotationComparisonCalculation : EventHandlerBase, IHandle<MatrixResultsCalculated>
    {
        public ScheduleAQuotationComparisonCalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork) { }

        public void Handle(MatrixResultsCalculated fact) => UnitOfWork.ScheduleCalculation(
            fact.ProjectId,
            ScheduledCalculationType
                .QuotationComparisons);
    }
}
