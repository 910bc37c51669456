/*
 * Gathers changed activity numbers by activity id and queues one ActivityNumbersChangedMessage
 * that holds the dictionary.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesActivityNumber
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ActivityNumberChanged>
    {
        /// <summary>
        /// Passed to the message when it is queued, then filled by this and later calls.
        /// </summary>
        private readonly Dictionary<Guid, int> _activityNumbersByActivityId = new Dictionary<Guid, int>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(ActivityNumberChanged fact)
        {
            // First fact only: queue the message with the still-empty dictionary.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new ActivityNumbersChangedMessage(fact.ProjectId, _activityNumbersByActivityId));
                _messageQueued = true;
            }

            // A later fact for the same activity overwrites its number, so the last value wins.
            _activityNumbersByActivityId[fact.Activity.Id] = fact.Activity.ActivityNumber;
        }
    }
}
