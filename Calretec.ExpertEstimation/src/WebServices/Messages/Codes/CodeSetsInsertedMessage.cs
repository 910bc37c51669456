/*
 * Reports code sets inserted into a project, carrying their DTOs as one protobuf list.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetsInsertedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The public setter lets a sender assign a whole new list instead of adding to the initial
        /// empty one.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CodeSetDto> CodeSets { get; set; } = new List<CodeSetDto>();

        public CodeSetsInsertedMessage() : base(Guid.Empty) { }

        public CodeSetsInsertedMessage(Guid projectId) : base(projectId) { }
    }
}
