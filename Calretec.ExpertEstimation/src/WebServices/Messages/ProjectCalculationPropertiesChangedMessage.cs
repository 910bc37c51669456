/*
 * Signals that a project's calculation properties changed; the message holds nothing but the
 * project id passed to its base type.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectCalculationPropertiesChangedMessage : ProjectScopedMessage
    {
        public ProjectCalculationPropertiesChangedMessage() : base(Guid.Empty) { }

        public ProjectCalculationPropertiesChangedMessage(Guid projectId) : base(projectId) { }
    }
}
