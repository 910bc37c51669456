/*
 * Schedules the project's quotation comparison calculation when the selected quoter changes,
 * passing the project id and false.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.ChangesSelectedQuoter
{
    /// <summary>
    /// A change of selected quoter schedules the quotation comparison calculation for the project.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonSelectedQuoterUpdated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonSelectedQuoterUpdated fact)
        {
            // The handler for this fact in the WhenAQuotationComparison namespace also schedules
            // this calculation type, but it omits the third argument.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);
        }
    }
}
