/*
 * Handles ResourcesCreated by scheduling a resources calculation for the fact's project, limited
 * to the ids of the created resources. It may also schedule a second one without ids.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCreated
{
    public class ScheduleResourceCalculations : EventHandlerBase, IHandle<ResourcesCreated>
    {
        public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourcesCreated fact)
        {
            var impactedResourceIds = fact.Resources.Select(r => r.Id).ToArray();

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, impactedResourceIds);

            // If any created resource is an IBaseResource with a non-null SellRate, a second
            // Resources calculation is scheduled with no resource ids.
            if (fact.Resources.Any(r => r is IBaseResource brc && brc.SellRate != null))
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources);
            }
        }
    }
}
