using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Informs that attributes of one pricing matrix have been updated.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixAttributesUpdatedMessage : ProjectScopedMessage
    {
        public MatrixAttributesUpdatedMessage()
            : base(Guid.Empty)
        {
        }

        /// <param name="projectId">The id of the project that was updated.</param>
        /// <param name="matrixId">The matrix whose attributes changed.</param>
        /// <param name="updated">The attributes as they are now.</param>
        public MatrixAttributesUpdatedMessage(Guid projectId, Guid matrixId, MatrixAttributeMetadataDto[] updated)
            : base(projectId)
        {
            MatrixId = matrixId;
            Updated = updated?.ToList() ?? new List<MatrixAttributeMetadataDto>();
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<MatrixAttributeMetadataDto> Updated { get; set; } = new List<MatrixAttributeMetadataDto>();
    }
}
