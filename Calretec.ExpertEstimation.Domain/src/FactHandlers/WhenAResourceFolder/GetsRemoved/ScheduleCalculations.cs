/*
 * Schedules a Resources calculation for the fact's project whenever resource folders are removed.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsRemoved
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ResourceFoldersRemoved>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourceFoldersRemoved fact)
        {
            // No resource ids are passed, unlike the resource handlers, which pass the changed
            // resource's id.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources);
        }
    }
}
