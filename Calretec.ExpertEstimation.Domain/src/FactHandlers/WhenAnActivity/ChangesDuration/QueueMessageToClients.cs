/*
 * Sends clients the full state of an activity whose duration changed, built as an ActivityDto from
 * the fact's activity.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesDuration
{
    public class QueueMessageToClients : MessageQueueingEventHandler<ActivityDurationChanged, ActivityDurationChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        protected override ActivityDurationChangedMessage CreateMessage(ActivityDurationChanged fact)
        {
            // No scenario id is passed here, unlike the date and name handlers; the whole activity
            // goes into the DTO.
            return new ActivityDurationChangedMessage(fact.ProjectId, new Dtos.Activities.ActivityDto(fact.Activity));
        }
    }
}
