/*
 * Batches changed activity quantities into one ActivityQuantitiesChangedMessage, storing for each
 * activity the quantity at every date the fact lists. The message takes its scenario id from the
 * first fact handled.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;
using Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAnActivity.ChangesQuantities
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ActivityQuantitiesChanged>
    {
        private bool _messageQueued;
        /// <summary>
        /// Null until the first fact; it is created together with the message.
        /// </summary>
        private Dictionary<Guid, ActivityDateQuantityDto> _dateQuantitiesByActivityId;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(ActivityQuantitiesChanged fact)
        {
            if (!_messageQueued)
            {
                // Created here rather than at declaration, and handed to the message before any
                // entry exists.
                _dateQuantitiesByActivityId = new Dictionary<Guid, ActivityDateQuantityDto>();
                UnitOfWork.QueueMessage(new ActivityQuantitiesChangedMessage(fact.ProjectId, fact.ScenarioId, _dateQuantitiesByActivityId));
                _messageQueued = true;
            }

            // Replaces the whole entry for the activity. ToDictionary throws if fact.Dates repeats
            // a date; for example, Dates {d1, d2} yields {d1: Quantities[d1], d2: Quantities[d2]}.
            _dateQuantitiesByActivityId[fact.Activity.Id] = new ActivityDateQuantityDto
            {
                DateQuantities = fact.Dates.ToDictionary(d => d, d => fact.Activity.Quantities[d])
            };
        }
    }
}
