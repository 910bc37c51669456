using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// Message to trigger when the escalation options of a project have changed; carries the new options.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class ProjectEscalationOptionsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor.
        /// </summary>
        private ProjectEscalationOptionsChangedMessage() : base(Guid.Empty) { }

        public ProjectEscalationOptionsChangedMessage(Guid projectId, ProjectPropertiesEscalationDto escalationOptions) : base(projectId)
        {
            EscalationOptions = escalationOptions;
        }

        [DataMember]
        [ProtoMember(1)]
        public ProjectPropertiesEscalationDto EscalationOptions { get; private set; }
    }
}
