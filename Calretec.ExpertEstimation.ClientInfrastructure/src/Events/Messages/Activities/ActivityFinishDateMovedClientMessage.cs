/*
 * Has no constructor, so senders fill the scenario, activity unique id and new finish date through
 * an object initializer. Any property left out keeps its default value.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivityFinishDateMovedClientMessage : ClientMessageBase
    {
        public Guid ScenarioId { get; set; }
        public int UniqueId { get; set; }
        public DateTime NewFinishDate { get; set; }
    }
}
