/*
 * After an import, schedules a quotation comparison calculation for the project named in the fact,
 * with continuation set to false.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.GetsImported
{
    /// <summary>
    /// After import, a non-forced quotation comparison calculation is scheduled for the whole
    /// project.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonsImported>, IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The whole import arrives as one fact, so one schedule call is made however many
        /// comparisons were imported.
        /// </summary>
        public void Handle(QuotationComparisonsImported fact)
        {
            // Only the project id identifies what to calculate; the imported comparisons are not
            // read.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons,
                continuation: false);
        }
    }
}
