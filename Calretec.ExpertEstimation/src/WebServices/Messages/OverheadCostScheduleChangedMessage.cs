/*
 * Signals a change to a project's overhead cost schedule; it carries no data beyond the project id
 * handed to the base type.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleChangedMessage() : base(Guid.Empty) { }

        public OverheadCostScheduleChangedMessage(Guid projectId) : base(projectId) { }
    }
}
