/*
 * Signals that a project's opening note changed; the message carries only the project id passed to
 * the base type.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class OpeningNoteUpdatedMessage : ProjectScopedMessage
    {
        public OpeningNoteUpdatedMessage() : base(Guid.Empty) { }

        public OpeningNoteUpdatedMessage(Guid projectId) : base(projectId) { }
    }
}
