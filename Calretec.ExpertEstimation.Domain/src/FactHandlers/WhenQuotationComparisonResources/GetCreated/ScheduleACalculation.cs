/*
 * Schedules a quotation comparison calculation for the project when quotation resources are
 * created, using the same arguments as the change and delete handlers.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonResources.GetCreated
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationResourcesCreated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourcesCreated fact)
        {
            // Scheduling is per project, so one fact triggers one request however many resources
            // it created.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);
        }
    }
}
