/*
 * When a quotation comparison is created, asks the unit of work to schedule a
 * quotation-comparisons calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.GetsCreated
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonCreated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonCreated fact)
        {
            // The third argument is always false here; ScheduleCalculation decides what it means.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);            
        }
    }
}
