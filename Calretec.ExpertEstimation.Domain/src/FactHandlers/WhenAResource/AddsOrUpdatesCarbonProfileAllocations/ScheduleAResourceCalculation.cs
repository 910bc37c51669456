/*
 * Schedules a Resources calculation for the fact's project whenever a resource's carbon profile
 * allocations change.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.AddsOrUpdatesCarbonProfileAllocations
{
    public sealed class ScheduleAResourceCalculation : EventHandlerBase, IHandle<BaseResourceCarbonProfileAllocationsChanged>
    {
        public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Only the changed resource's id is passed, wrapped in a one-element array, so each fact
        /// schedules work for just that resource.
        /// </summary>
        public void Handle(BaseResourceCarbonProfileAllocationsChanged fact) => 
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.BaseResource.Id });
    }
}
