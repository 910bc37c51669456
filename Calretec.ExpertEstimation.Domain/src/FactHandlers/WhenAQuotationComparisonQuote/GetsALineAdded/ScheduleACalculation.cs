/*
 * Schedules the project's quotation comparison calculation when a line is added to a quote.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.GetsALineAdded
{
    /// <summary>
    /// Adding a line to a quote schedules the quotation comparison calculation.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonQuoteLineAdded>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoteLineAdded fact)
        {
            // The added line is not passed on. The third argument is given positionally as false,
            // while several sibling handlers omit it.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);
        }
    }
}
