/*
 * Handles ResourcesCreated by asking the unit of work to schedule a server-policies calculation
 * for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCreated
{
    public class ScheduleAServerPoliciesCalculation : EventHandlerBase, IHandle<ResourcesCreated>
    {

        public ScheduleAServerPoliciesCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourcesCreated fact)
        {
            // Only the project id is passed, with no resource ids, unlike the resource calculation
            // scheduled elsewhere.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ServerPolicies);
        }
    }
}
