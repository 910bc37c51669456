using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// Pastes copied matrix items into a matrix: items at new locations are added, items at existing
    /// locations updated.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class PasteMatrixItemRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public List<MatrixItemPasteRequest> Requests { get; set; } = new List<MatrixItemPasteRequest>();
    }
}
