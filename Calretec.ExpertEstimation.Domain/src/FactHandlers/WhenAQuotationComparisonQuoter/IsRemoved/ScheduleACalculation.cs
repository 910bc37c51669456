/*
 * Schedules a quotation-comparison calculation for the project once per quoters-removed fact,
 * however many quoters it removes. The other handler for this fact notifies clients.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.IsRemoved
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<QuoteComparisonQuotersRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuoteComparisonQuotersRemoved fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
