/*
 * Announces the renaming of a matrix item, carrying the matrix id, the item id and the new name.
 * The parameterless constructor passes Guid.Empty as project id and leaves the three values unset;
 * the four-argument one fills them, and private setters keep other code from changing them.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [ProtoBuf.ProtoContract]
    [DataContract]
    public sealed class MatrixItemNameChangedMessage : ProjectScopedMessage
    {
        public MatrixItemNameChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixItemNameChangedMessage(Guid projectId, Guid matrixId, Guid matrixItemId, string matrixItemName) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            MatrixItemName = matrixItemName;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid MatrixItemId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public string MatrixItemName { get; private set; }
    }
}
