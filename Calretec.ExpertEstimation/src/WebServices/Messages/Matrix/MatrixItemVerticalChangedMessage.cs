/*
 * Reports a new Vertical value for one matrix item, identified by matrix id and item id within a
 * project. The parameterless constructor passes Guid.Empty as project id and leaves the values at
 * their defaults; otherwise they are fixed by the four-argument constructor, since the setters are
 * private.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemVerticalChangedMessage : ProjectScopedMessage
    {
        public MatrixItemVerticalChangedMessage() : base(Guid.Empty)
        {

        }

        public MatrixItemVerticalChangedMessage(Guid projectId, Guid matrixId, Guid matrixItemId, int vertical) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            Vertical = vertical;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid MatrixItemId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public int Vertical { get; private set; }
    }
}
