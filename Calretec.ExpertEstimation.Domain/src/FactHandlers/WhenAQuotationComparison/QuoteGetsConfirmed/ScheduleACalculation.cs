/*
 * Schedules a quotation-comparison calculation for the project when a quoter's quote becomes
 * confirmed.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.QuoteGetsConfirmed
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonQuoterConfirmedChanged>,
        IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterConfirmedChanged fact)
        {
            // Unconfirming a quote schedules nothing here. The request is keyed only by project
            // and calculation type, and no comparison or quoter id is passed.
            if (fact.IsConfirmed)
            {
                // continuation is false, so this requests a new run rather than a continuation.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons,
                    continuation: false);
            }
        }
    }
}
