using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    /// <summary>
    /// Message to trigger when the code sets of a project have been updated; carries the full updated list.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetsUpdatedMessage : ProjectScopedMessage
    {
        public CodeSetsUpdatedMessage() : base(Guid.Empty) { }

        public CodeSetsUpdatedMessage(Guid projectId) : base(projectId) { }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public CodeSetDto[] CodeSets { get; set; } = Array.Empty<CodeSetDto>();
    }
}
