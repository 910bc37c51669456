/*
 * Announces that matrix items, given only by their ids, were removed from one matrix of a project.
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
    public sealed class MatrixItemsRemovedMessage : ProjectScopedMessage
    {
        public MatrixItemsRemovedMessage() : base(Guid.Empty)
        {
        }

        public MatrixItemsRemovedMessage(Guid projectId, Guid matrixId, Guid[] removedIds) : base(projectId)
        {
            MatrixId = matrixId;
            // ToList copies the ids into the message's own list, and a null array throws here;
            // with private setters, only this constructor or the serializers fill MatrixId and
            // RemovedIds.
            RemovedIds = removedIds.ToList();
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public List<Guid> RemovedIds { get; private set; } = new List<Guid>();
    }
}
