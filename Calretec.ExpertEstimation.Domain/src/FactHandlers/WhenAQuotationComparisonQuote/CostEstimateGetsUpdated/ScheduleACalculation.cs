/*
 * Schedules a quotation-comparison calculation for the project whenever a quoter's independent
 * cost estimate is updated. It makes one call per fact and does no batching here.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.CostEstimateGetsUpdated
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<IndependentCostEstimateUpdated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(IndependentCostEstimateUpdated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
