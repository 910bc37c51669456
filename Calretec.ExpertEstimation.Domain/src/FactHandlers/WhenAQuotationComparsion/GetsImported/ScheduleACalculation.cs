/*
 * When quotation comparisons are imported, asks the unit of work to schedule a
 * quotation-comparisons calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.GetsImported
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<QuotationComparisonsImported>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonsImported fact)
        {
            // Same schedule call as on creation, with the flag passed as false.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, false);            
        }
    }
}
