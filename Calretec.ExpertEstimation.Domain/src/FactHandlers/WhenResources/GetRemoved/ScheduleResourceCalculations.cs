/*
 * Handles ResourcesRemoved by taking the removed resources' ids and having the unit of work
 * schedule a Resources calculation for just those ids in the fact's project; no project-wide
 * calculation is added.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    /// <summary>
    /// Schedules resource calculations only for the removed resources' ids.
    /// </summary>
    public class ScheduleResourceCalculations : EventHandlerBase, IHandle<ResourcesRemoved>
    {
        public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourcesRemoved fact)
        {
            // There is no empty check, so an empty Resources list still schedules, with an empty
            // id array.
            var impactedResourceIds = fact.Resources.Select(r => r.Id).ToArray();

            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, impactedResourceIds);
        }
    }
}
