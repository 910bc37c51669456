/*
 * Schedules a resource calculation, limited to the adjusted resource, whenever a base resource's
 * rate adjustment changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesRateAdjustment
{
    public class ScheduleResourceCalculations: EventHandlerBase, IHandle<BaseResourceRateAdjustmentChanged>, IHandleFacts
    {
        public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        
        public void Handle(BaseResourceRateAdjustmentChanged fact)
        {
            // Unlike its sibling handler, this one has no null check. A fact with a null
            // BaseResource throws NullReferenceException here.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.BaseResource.Id }, false);
        }
    }
}
