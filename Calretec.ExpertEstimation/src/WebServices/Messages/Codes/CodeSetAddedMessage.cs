/*
 * Reports one code set added to a project. The constructor sets only the project id, so the sender
 * must assign CodeSet separately.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetAddedMessage : ProjectScopedMessage
    {
        public CodeSetAddedMessage() : base(Guid.Empty) { }

        public CodeSetAddedMessage(Guid projectId) : base(projectId) { }

        [ProtoMember(1)]
        [DataMember]
        public CodeSetDto CodeSet { get; set; }
    }
}
