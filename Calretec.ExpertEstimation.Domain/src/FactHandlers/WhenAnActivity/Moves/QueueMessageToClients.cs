/*
 * Tells clients that an activity moved, sending the offset together with the activity's start and
 * finish dates.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.Moves
{
    public class QueueMessageToClients : MessageQueueingEventHandler<ActivityMoved, ActivityMovedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        protected override ActivityMovedMessage CreateMessage(ActivityMoved fact)
        {
            // Start and finish are read from the activity on the fact; Offset comes from the fact
            // itself.
            return new ActivityMovedMessage(fact.ProjectId, fact.ScenarioId, fact.Activity.Id, fact.Offset, fact.Activity.StartDate, fact.Activity.FinishDate);
        }
    }
}
