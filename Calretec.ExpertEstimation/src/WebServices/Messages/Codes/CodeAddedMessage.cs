/*
 * Reports one code added to a project. The constructor takes only the project id, so Code stays
 * null until the sender assigns it.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeAddedMessage : ProjectScopedMessage
    {
        public CodeAddedMessage() : base(Guid.Empty) { }

        public CodeAddedMessage(Guid projectId) : base(projectId) { }

        [ProtoMember(1)]
        [DataMember]
        public CodeDto Code { get; set; }
    }
}
