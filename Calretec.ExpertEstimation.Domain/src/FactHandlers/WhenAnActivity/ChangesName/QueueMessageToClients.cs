/*
 * Queues a client message with the new name of an activity, identified by project, scenario and
 * activity id.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesName
{
    public class QueueMessageToClients : MessageQueueingEventHandler<ActivityNameChanged, ActivityNameChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        protected override ActivityNameChangedMessage CreateMessage(ActivityNameChanged fact)
        {
            // The name comes from the activity on the fact. Each fact gets its own message, with
            // no batching.
            return new ActivityNameChangedMessage(fact.ProjectId, fact.ScenarioId, fact.Activity.Id, fact.Activity.Name);
        }
    }
}
