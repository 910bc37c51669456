/*
 * Reports a changed reference string for one code set in a project. The id and new reference are
 * assigned after the project-scoped constructor.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetReferenceChangedMessage : ProjectScopedMessage
    {
        public CodeSetReferenceChangedMessage() : base(Guid.Empty) { }

        public CodeSetReferenceChangedMessage(Guid projectId) : base(projectId) { }

        [DataMember]
        [ProtoMember(1)]
        public Guid CodeSetId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Reference { get; set; }
    }
}
