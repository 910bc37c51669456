/*
 * Carries a project-scoped notice that a matrix cost estimate template's quantity changed, naming
 * the template by Id, its matrix by MatrixId and giving the new decimal Quantity. All three are
 * publicly settable, are filled in by the sender after construction and travel under protobuf tags
 * 1 to 3.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixCostEstimateTemplateQuantityChangedMessage : ProjectScopedMessage
    {
        public MatrixCostEstimateTemplateQuantityChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixCostEstimateTemplateQuantityChangedMessage(Guid projectId)
            : base(projectId)
        {
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public decimal Quantity { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Guid MatrixId { get; set; }
    }
}
