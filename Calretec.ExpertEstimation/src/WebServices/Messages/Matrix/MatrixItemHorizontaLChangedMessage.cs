/*
 * Reports a new Horizontal value for a matrix item, keyed by matrix id and item id within a
 * project. The int value and both ids are set only by the four-argument constructor and, on
 * receipt, by the serializers, since their setters are private.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemHorizontalChangedMessage : ProjectScopedMessage
    {
        public MatrixItemHorizontalChangedMessage() : base(Guid.Empty)
        {

        }

        public MatrixItemHorizontalChangedMessage(Guid projectId, Guid matrixId, Guid matrixItemId, int horizontal) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            Horizontal = horizontal;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid MatrixItemId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public int Horizontal { get; private set; }
    }
}
