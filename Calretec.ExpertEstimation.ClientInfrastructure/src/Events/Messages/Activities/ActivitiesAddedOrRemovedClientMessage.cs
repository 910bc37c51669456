/*
 * Carries a scenario id together with the activity DTOs added to it and removed from it. The
 * constructor sets all three, but the public setters let any handler replace them afterwards.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivitiesAddedOrRemovedClientMessage : ClientMessageBase
    {
        public Guid ScenarioId { get; set; }
        public IEnumerable<ActivityDto> Added { get; set; }
        public IEnumerable<ActivityDto> Removed { get; set; }

        /// <summary>
        /// Both sequences are stored exactly as passed. There is no copy and no null check, so a
        /// lazy query runs again each time it is enumerated.
        /// </summary>
        public ActivitiesAddedOrRemovedClientMessage(Guid scenarioId, IEnumerable<ActivityDto> added, IEnumerable<ActivityDto> removed)
        {
            ScenarioId = scenarioId;
            Added = added;
            Removed = removed;
        }
    }
}
