/*
 * Delivers per-item use-in-project results for a project as a list of MatrixItemUseInProjectDto.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemUseInProjectCalculatedMessage : ProjectScopedMessage
    {
        public MatrixItemUseInProjectCalculatedMessage() : base(Guid.Empty)
        {
        }

        public MatrixItemUseInProjectCalculatedMessage(Guid projectId, MatrixItemUseInProjectDto[] matrixItemResults) : base(projectId)
        {
            // ToList copies the array, so the message keeps its own list; a null array throws
            // rather than leaving the empty default in place.
            MatrixItemResults = matrixItemResults.ToList();
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<MatrixItemUseInProjectDto> MatrixItemResults { get; private set; } = new List<MatrixItemUseInProjectDto>();
    }
}
