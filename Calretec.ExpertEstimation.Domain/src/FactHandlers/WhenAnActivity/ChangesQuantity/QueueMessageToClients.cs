/*
 * Queues a client message for a single changed quantity: project, scenario, activity id, date and
 * the quantity now held for that date.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesQuantity
{
    public class QueueMessageToClients : MessageQueueingEventHandler<ActivityQuantityChanged, ActivityQuantityChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        protected override ActivityQuantityChangedMessage CreateMessage(ActivityQuantityChanged fact)
        {
            // The quantity is looked up in the activity by fact.Date, so the message carries the
            // current value for that one date only.
            return new ActivityQuantityChangedMessage(fact.ProjectId, fact.ScenarioId, fact.Activity.Id, fact.Date, fact.Activity.Quantities[fact.Date]);
        }
    }
}
