/*
 * Handles every CodesUpdated fact by scheduling a ServerPolicies calculation for the fact's
 * project. Nothing in the fact is checked apart from the project id, so any code update in a
 * project triggers it.
 */
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsUpdated
{
    public class ScheduleAServerPoliciesCalculation : EventHandlerBase, IHandle<CodesUpdated>
    {

        public ScheduleAServerPoliciesCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        
        public void Handle(CodesUpdated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ServerPolicies);
        }
    }
}
