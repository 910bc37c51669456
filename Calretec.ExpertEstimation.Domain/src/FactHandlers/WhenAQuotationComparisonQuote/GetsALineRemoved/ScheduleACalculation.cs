/*
 * Schedules a quotation-comparison calculation for the project each time a line is removed from a
 * comparison quote. This handler queues no client message.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.GetsALineRemoved
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<QuotationComparisonQuoteLineRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoteLineRemoved fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
