/*
 * Schedules a Resources calculation whenever a group resource's base quantity changes, passing its
 * id in a one-element array and false. QueueMessageToClients handles the same fact to notify
 * clients.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseQuantity
{
    /// <summary>
    /// Schedules a costs calculation for only the group resource whose quantity changed.
    /// </summary>
    public class ScheduleResourceCalculations: EventHandlerBase, IHandle<GroupResourceBaseQuantityChanged>, IHandleFacts
    {
        public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        
        public void Handle(GroupResourceBaseQuantityChanged fact)
        {
            // QueueMessageToClients skips facts with no group resource, but this handler reads
            // GroupResource.Id directly, so it needs GroupResource set.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.GroupResource.Id }, false);
        }
    }
}
