/*
 * Schedules a quotation comparison calculation for the project whenever a quotation resource's
 * quoted quantity changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonResources.ChangesQuotedQuantity
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationResourceQuotedQuantityChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourceQuotedQuantityChanged fact)
        {
            // The same call, with false as the last argument, is made when quotation resources are
            // created or deleted.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);
        }
    }
}
