/*
 * Queues a client message with the project, scenario, activity id and finish date whenever an
 * activity's finish date changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesFinishDate
{
    public class QueueMessageToClients : MessageQueueingEventHandler<ActivityFinishDateChanged, ActivityFinishDateChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        protected override ActivityFinishDateChangedMessage CreateMessage(ActivityFinishDateChanged fact)
        {
            // The finish date is read from the activity on the fact, so it is the value the
            // activity holds when the message is built.
            return new ActivityFinishDateChangedMessage(fact.ProjectId, fact.ScenarioId, fact.Activity.Id, fact.Activity.FinishDate);
        }
    }
}
