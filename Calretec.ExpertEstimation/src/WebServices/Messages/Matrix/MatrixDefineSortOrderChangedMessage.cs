/*
 * Notifies that a matrix define, found by matrix id and define name, has a new sort order. The
 * class is not sealed, so it can be derived from. Values are set only through the four-argument
 * constructor; the parameterless one leaves MatrixId empty, Name null and SortOrder zero.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [ProtoBuf.ProtoContract]
    [DataContract]
    public class MatrixDefineSortOrderChangedMessage : ProjectScopedMessage
    {
        public MatrixDefineSortOrderChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixDefineSortOrderChangedMessage(Guid projectId, Guid matrixId, string name, int sortOrder) : base(projectId)
        {
            MatrixId = matrixId;
            Name = name;
            SortOrder = sortOrder;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public int SortOrder { get; private set; }
    }
}
