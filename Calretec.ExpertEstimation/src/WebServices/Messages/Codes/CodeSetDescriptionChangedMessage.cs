/*
 * Reports a changed description for one code set in a project. The code-set id and the text are
 * set after construction, since the constructor takes only the project id.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetDescriptionChangedMessage : ProjectScopedMessage
    {
        public CodeSetDescriptionChangedMessage() : base(Guid.Empty) { }

        public CodeSetDescriptionChangedMessage(Guid projectId) : base(projectId) { }

        [DataMember]
        [ProtoMember(1)]
        public Guid CodeSetId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }
    }
}
