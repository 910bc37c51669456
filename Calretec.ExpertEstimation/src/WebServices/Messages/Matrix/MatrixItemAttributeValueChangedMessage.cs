/*
 * Reports a new decimal value for one attribute of one matrix item, addressed by matrix id, item
 * id and attribute id within a project.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemAttributeValueChangedMessage : ProjectScopedMessage
    {
        public MatrixItemAttributeValueChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixItemAttributeValueChangedMessage(Guid projectId, Guid matrixId, Guid matrixItemId, Guid matrixAttributeId, decimal value) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            MatrixAttributeId = matrixAttributeId;
            Value = value;
        }

        /// <summary>
        /// MatrixId alone has a public setter; the item id, attribute id and value can only be set
        /// by the five-argument constructor or by the serializers.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid MatrixItemId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Guid MatrixAttributeId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(4)]
        public decimal Value { get; private set; }
    }
}
