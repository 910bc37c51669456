/*
 * Reports that a matrix item now uses a different cost estimate template, naming the matrix, the
 * item and the template by id. Every property has a public setter, so senders may also start from
 * the parameterless constructor, which passes Guid.Empty as project id, and fill the ids in.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemCostEstimateTemplateChangedMessage : ProjectScopedMessage
    {
        public MatrixItemCostEstimateTemplateChangedMessage() : base(Guid.Empty)
        { }

        /// <summary>
        /// The first argument is handed to the base class as the project id.
        /// </summary>
        public MatrixItemCostEstimateTemplateChangedMessage(Guid proejctId, Guid matrixId, Guid matrixItemId, Guid costEstimateTemplateId) : base(proejctId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            CostEstimateTemplateId = costEstimateTemplateId;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid MatrixItemId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Guid CostEstimateTemplateId { get; set; }
    }
}
