/*
 * When a quoter on a quotation comparison is confirmed, asks the unit of work to schedule a
 * quotation-comparisons calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.QuoteGetsConfirmed
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonQuoterConfirmed>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterConfirmed fact)
        {
            // The flag is false, as in the created and imported handlers.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);
        }
    }
}
