/*
 * Schedules a Resources calculation for the fact's project, limited to the ids of updated
 * resources whose entries are flagged as requiring calculation.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetUpdated
{
    public class ScheduleResourceCalculations : EventHandlerBase, IHandle<ResourcesUpdated>
    {
        public ScheduleResourceCalculations(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }

        public void Handle(ResourcesUpdated fact)
        {
            // If no entry is flagged, the array is empty and nothing is scheduled. For example,
            // three updates with one flagged schedule a calculation for that one id.
            var resourcesWithCostsOrSupplyChanges = fact.UpdatedResources.Where(ur => ur.RequiresCalculation).Select(ur => ur.UpdatedResource.Id).ToArray();
            if (resourcesWithCostsOrSupplyChanges.Any())
            {
                UnitOfWork.ScheduleCalculation( fact.ProjectId, ScheduledCalculationType.Resources, resourcesWithCostsOrSupplyChanges );
            } 
        }
    }
}
