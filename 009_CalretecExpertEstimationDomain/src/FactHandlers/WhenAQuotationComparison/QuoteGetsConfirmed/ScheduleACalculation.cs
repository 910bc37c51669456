using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.QuoteGetsConfirmed
{
    /// <summary>
    /// Only a quote becoming confirmed schedules a quotation comparison calculation; unconfirming
    /// schedules nothing here.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonQuoterConfirmedChanged>,
        IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterConfirmedChanged fact)
        {
            if (fact.IsConfirmed)
            {
                // forceRecalculation is false, so this requests a normal, non-forced run.
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons,
                    forceRecalculation: false);
            }
        }
    }
}
