/*
 * Announces matrix defines removed from one matrix of a project, carrying the matrix id and the
 * removed defines as DTOs rather than just their ids.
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
    public sealed class MatrixDefinesRemovedMessage : ProjectScopedMessage
    {
        public MatrixDefinesRemovedMessage() : base(Guid.Empty)
        { }

        public MatrixDefinesRemovedMessage(Guid projectId, Guid matrixId, MatrixDefineDto[] removedMatrixDefines)
            : base(projectId)
        {
            MatrixId = matrixId;
            // The message keeps its own copy of the array as a list, unaffected by later edits to
            // the array; passing null throws from ToList rather than keeping the initial empty
            // list.
            RemovedMatrixDefines = removedMatrixDefines.ToList();
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// MatrixDefines which are just removed.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public List<MatrixDefineDto> RemovedMatrixDefines { get; set; } = new List<MatrixDefineDto>();
    }
}
