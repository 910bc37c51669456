/*
 * Schedules a quotation-comparison calculation for the project whenever a quoter's factor changes.
 * It runs alongside the handler that reports the new factor to clients.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuoter.ChangesFactor
{
    public class ScheduleACalculation : EventHandlerBase,
        IHandle<QuotationComparisonQuoterFactorUpdated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterFactorUpdated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
        }
    }
}
