/*
 * Schedules a quotation-comparison calculation for the project once per quoters-added fact,
 * however many quoters that fact carries.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.IsAdded
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<QuotationComparisonQuotersAdded>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuotersAdded fact)
        {
            // The comparison id and the quoters on the fact are not used here.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
