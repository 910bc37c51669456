/*
 * Schedules a quotation-comparison calculation for the project each time a single comparison quote
 * line is updated. This handler sends nothing to clients.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.LineGetsUpdated
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<QuotationComparisonQuoteLineUpdated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoteLineUpdated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
