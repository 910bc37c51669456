/*
 * Announces matrix defines newly added to one matrix of a project, carrying the matrix id and the
 * added defines as DTOs.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixDefinesAddedMessage : ProjectScopedMessage
    {
        public MatrixDefinesAddedMessage() : base(Guid.Empty)
        {
        }

        public MatrixDefinesAddedMessage(Guid projectId, Guid matrixId, MatrixDefineDto[] newMatrixDefines)
            : base(projectId)
        {
            MatrixId = matrixId;
            // ToList copies the array into a new list, so later changes to the caller's array do
            // not reach the message; a null array throws here instead of leaving the default empty
            // list.
            NewMatrixDefines = newMatrixDefines.ToList();
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// MatrixDefines which are just added.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public List<MatrixDefineDto> NewMatrixDefines { get; set; } = new List<MatrixDefineDto>();
    }
}
