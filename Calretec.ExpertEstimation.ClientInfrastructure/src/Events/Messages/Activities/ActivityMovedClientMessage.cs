/*
 * Is filled through an object initializer with a scenario, an activity unique id and a new start
 * date. Any property left out keeps its default value.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivityMovedClientMessage : ClientMessageBase
    {
        public Guid ScenarioId { get; set; }
        public int UniqueId { get; set; }
        public DateTime NewStartDate { get; set; }
    }
}
