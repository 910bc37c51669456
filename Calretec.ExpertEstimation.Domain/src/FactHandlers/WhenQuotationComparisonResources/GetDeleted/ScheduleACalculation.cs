/*
 * Schedules a quotation comparison calculation for the project when quotation resources are
 * deleted, using the same arguments as the create and change handlers.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonResources.GetDeleted
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationResourcesDeleted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourcesDeleted fact)
        {
            // Scheduling is per project, so one fact triggers one request however many resources
            // it deleted.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);
        }
    }
}
