/*
 * Handles a deletion fact by scheduling one quotation comparison calculation for the project. Only
 * the project id from the fact is used, so the deleted comparisons themselves are not passed on.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.GetsDeleted
{
    /// <summary>
    /// Deleting comparisons schedules a non-forced quotation comparison calculation for the
    /// project.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonsDeleted>, IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Runs once per deletion fact, so one call covers every comparison that the fact carries.
        /// </summary>
        public void Handle(QuotationComparisonsDeleted fact)
        {
            // The continuation argument is passed explicitly as false, while some other handlers
            // of this calculation type leave it out.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons,
                continuation: false);
        }
    }
}
