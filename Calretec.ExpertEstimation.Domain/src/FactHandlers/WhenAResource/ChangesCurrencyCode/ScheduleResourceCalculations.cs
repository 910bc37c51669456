/*
 * Schedules a resource calculation for the changed resource whenever a base resource's currency
 * code changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesCurrencyCode
{
    public class ScheduleResourceCalculations: EventHandlerBase, IHandle<BaseResourceCurrencyCodeChanged>, IHandleFacts
    {
        public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        
        public void Handle(BaseResourceCurrencyCodeChanged fact)
        {
            // Dereferences fact.Resource without a check, so a fact with a null Resource throws
            // NullReferenceException here.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.Resource.Id);
        }
    }
}
