/*
 * Reports updated code allocations for matrix templates under one code set, carrying the code set
 * id and a list of MatrixCodeAllocationsDto entries.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixTemplateCodeAllocationsUpdatedMessage : ProjectScopedMessage
    {
        public MatrixTemplateCodeAllocationsUpdatedMessage() : base(Guid.Empty)
        {
        }

        public MatrixTemplateCodeAllocationsUpdatedMessage(Guid projectId, Guid codeSetId, MatrixCodeAllocationsDto[] itemAllocationsPerCode) : base(projectId)
        {
            CodeSetId = codeSetId;
            // ToList copies the array, so the message owns its list and does not follow later
            // edits to the array; a null array throws.
            ItemAllocationsPerCode = itemAllocationsPerCode.ToList();
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<MatrixCodeAllocationsDto> ItemAllocationsPerCode { get; set; } = new List<MatrixCodeAllocationsDto>();

        /// <summary>
        /// CodeSetId is written under protobuf tag 3; tags identify fields on the wire, so they
        /// must stay fixed for both sides to read the message.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Guid CodeSetId { get; set; }
    }
}
