/*
 * Schedules the project's quotation comparison calculation when comparisons are deleted, using
 * only the project id from the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.GetsDeleted
{
    /// <summary>
    /// Deleting comparisons schedules the project's quotation comparison calculation.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonsDeleted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonsDeleted fact)
        {
            // False is passed positionally. The WhenAQuotationComparison deletion handler passes
            // continuation: false for the same fact.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);
        }
    }
}
