/*
 * Announces that cost estimate templates were removed from a matrix in a project, carrying the
 * matrix id, its name and the removed templates as DTOs. The constructor sets only the matrix id
 * and name, so callers fill the Removed list afterwards. That list starts empty, and because of
 * OverwriteList protobuf replaces its contents on read instead of appending to them.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixCostEstimateTemplateRemovedMessage : ProjectScopedMessage
    {
        public MatrixCostEstimateTemplateRemovedMessage() : base(Guid.Empty)
        { }

        public MatrixCostEstimateTemplateRemovedMessage(Guid projectId, Guid matrixId, string matrixName) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixName = matrixName;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string MatrixName { get; set; }

        /// <summary>
        /// Removed cost estimate templates.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(3, OverwriteList = true)]
        public List<MatrixCostEstimateTemplateDto> Removed { get; set; } = new List<MatrixCostEstimateTemplateDto>();
    }
}
