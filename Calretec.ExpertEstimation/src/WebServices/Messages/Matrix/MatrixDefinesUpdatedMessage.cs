using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Carries updated matrix defines for one matrix of a project, both through the constructor and
    /// through public setters.
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixDefinesUpdatedMessage : ProjectScopedMessage
    {
        public MatrixDefinesUpdatedMessage() : base(Guid.Empty)
        { }
        public MatrixDefinesUpdatedMessage(Guid projectId, Guid matrixId, MatrixDefineDto[] updatedMatrixDefines) : base(projectId)
        {
            MatrixId = matrixId;
            UpdatedMatrixDefines = updatedMatrixDefines.ToList();
        }

        /// <summary>
        /// MatrixId is written under tag 2 and the list under tag 1, the reverse of their
        /// declaration order; protobuf matches fields by tag, so these numbers must stay as they
        /// are for sender and receiver to agree.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<MatrixDefineDto> UpdatedMatrixDefines { get; set; } = new List<MatrixDefineDto>();
    }
}
