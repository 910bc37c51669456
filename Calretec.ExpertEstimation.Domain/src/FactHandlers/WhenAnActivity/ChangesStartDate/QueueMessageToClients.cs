/*
 * Queues a client message with the project, scenario, activity id and start date whenever an
 * activity's start date changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesStartDate
{
    public class QueueMessageToClients : MessageQueueingEventHandler<ActivityStartDateChanged, ActivityStartDateChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        protected override ActivityStartDateChangedMessage CreateMessage(ActivityStartDateChanged fact)
        {
            // The start date is read from the activity on the fact, so it is the value the
            // activity holds when the message is built.
            return new ActivityStartDateChangedMessage(fact.ProjectId, fact.ScenarioId, fact.Activity.Id, fact.Activity.StartDate);
        }
    }
}
