/*
 * Maps a group resource duration change onto a Resources calculation for the fact's project,
 * limited to the changed resource's id.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesDuration
{
    /// <summary>
    /// Schedules a costs calculation for just the resource whose duration changed.
    /// </summary>
    public class ScheduleAResourceCalculation: EventHandlerBase, IHandle<GroupResourceDurationChanged>, IHandleFacts
    {
        public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(GroupResourceDurationChanged fact)
        {
            // This fact exposes the resource as Resource rather than GroupResource. Its id goes in
            // a one-element array followed by false, the same call shape the base rate handler
            // uses.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.Resource.Id }, false);
        }
    }
}
