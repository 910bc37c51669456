/*
 * Batches predecessor changes into one ScenarioActivityPredecessorsChangedMessage, grouping each
 * activity's predecessor list under its scenario id. Unlike most batching handlers here, the
 * message is queued after the first entry is stored, so it never starts empty. Later facts add to
 * the same nested dictionaries that were handed to the message.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;
using Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesPredecessors
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ActivityPredecessorsChanged>
    {
        /// <summary>
        /// Maps a scenario id to a DTO that holds predecessors per activity id.
        /// </summary>
        private readonly Dictionary<Guid, PredecessorsPerActivityDto> _predecessorsPerActivityByScenarioId = new Dictionary<Guid, PredecessorsPerActivityDto>();

        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(ActivityPredecessorsChanged fact)
        {
            // Create the scenario bucket the first time the scenario appears, so the lookups below
            // cannot miss.
            if (!_predecessorsPerActivityByScenarioId.ContainsKey(fact.ScenarioId))
            {
                _predecessorsPerActivityByScenarioId.Add(fact.ScenarioId, new PredecessorsPerActivityDto());
            }

            // Both branches store the same kind of DTO; an existing activity entry is replaced, so
            // the latest predecessors win.
            if (_predecessorsPerActivityByScenarioId[fact.ScenarioId].PredecessorsPerActivity.ContainsKey(fact.Activity.Id))
            {
                _predecessorsPerActivityByScenarioId[fact.ScenarioId].PredecessorsPerActivity[fact.Activity.Id] = new PredecessorsDto
                {
                    Predecessors = fact.Activity.Predecessors.ToList()
                };
            }
            else
            {
                // ToList copies the predecessors as they are when the fact is handled, so later
                // changes to the activity's collection do not alter this entry.
                _predecessorsPerActivityByScenarioId[fact.ScenarioId].PredecessorsPerActivity.Add(fact.Activity.Id, new PredecessorsDto
                {
                    Predecessors = fact.Activity.Predecessors.ToList()
                });
            }

            // Queued once per handler instance, after the entry above is stored.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new ScenarioActivityPredecessorsChangedMessage(fact.ProjectId, _predecessorsPerActivityByScenarioId));
                _messageQueued = true;
            }
        }
    }
}
