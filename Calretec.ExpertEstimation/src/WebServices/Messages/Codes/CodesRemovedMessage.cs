/*
 * Reports codes removed from one code set of a project, identified only by their ids, with the
 * owning code-set id.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodesRemovedMessage : ProjectScopedMessage
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> Codes { get; private set; } = new List<Guid>();

        public CodesRemovedMessage() : base(Guid.Empty) { }

        public CodesRemovedMessage(Guid projectId, Guid[] codesToRemove, Guid codeSetId) : base(projectId)
        {
            // AddRange appends to the list created by the initializer rather than replacing it. A
            // null array throws ArgumentNullException.
            Codes.AddRange(codesToRemove);

            CodeSetId = codeSetId;
        }

        [DataMember]
        [ProtoMember(2)]
        public Guid CodeSetId { get; set; }
    }
}
