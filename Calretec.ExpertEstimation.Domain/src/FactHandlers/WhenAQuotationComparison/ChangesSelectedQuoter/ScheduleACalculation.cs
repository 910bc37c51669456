/*
 * Schedules a quotation-comparison calculation for the project whenever the selected quoter
 * changes. It runs alongside the handler that tells clients about the same fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.ChangesSelectedQuoter
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<QuotationComparisonSelectedQuoterUpdated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonSelectedQuoterUpdated fact)
        {
            // Only the project id and the calculation type are passed, so the comparison id on the
            // fact is not used.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
