/*
 * Reports a new name for one code set in a project. The id and name are set through public setters
 * after construction.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetNameChangedMessage : ProjectScopedMessage
    {
        public CodeSetNameChangedMessage() : base(Guid.Empty) { }

        public CodeSetNameChangedMessage(Guid projectId) : base(projectId) { }

        [ProtoMember(1)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }
    }
}
