/*
 * Handles the same take-off units fact as the client-message handler, but only asks the unit of
 * work to schedule a server policies calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffs;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffs.ChangesUnit
{
    public sealed class ScheduleAServerPoliciesCalculation : EventHandlerBase, IHandle<TakeOffUnitsUpdated>
    {
        public ScheduleAServerPoliciesCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(TakeOffUnitsUpdated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ServerPolicies);
        }
    }
}
