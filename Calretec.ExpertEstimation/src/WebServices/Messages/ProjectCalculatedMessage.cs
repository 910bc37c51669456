/*
 * Signals that a project was calculated; it holds only the project id given to the base type.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectCalculatedMessage : ProjectScopedMessage
    {
        public ProjectCalculatedMessage() : base(Guid.Empty) { }

        public ProjectCalculatedMessage(Guid projectId) : base(projectId) { }
    }
}
