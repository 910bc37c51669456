/*
 * Converts a matrix-template cost-estimate-line allocation to and from a protobuf-net contract
 * that holds its three identifiers, so the entity can be serialized through this flat copy. Each
 * implicit operator copies MatrixId, MatrixTemplateId and EstimateLineId across and maps null to
 * null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeMatrixTemplateCostEstimateLineAllocationSurrogate
    {
        /// <summary>
        /// The ProtoMember numbers 1 to 3 fix the field tags on the wire. Renumbering them stops
        /// earlier serialized data from reading back into the right properties.
        /// </summary>
        [ProtoMember(1)]
        public Guid MatrixId { get; }

        [ProtoMember(2)]
        public Guid MatrixTemplateId { get;  }

        [ProtoMember(3)]
        public Guid EstimateLineId { get; }

        public CodeMatrixTemplateCostEstimateLineAllocationSurrogate()
        {
            
        }

        public CodeMatrixTemplateCostEstimateLineAllocationSurrogate(Guid matrixId, Guid matrixTemplateId, Guid estimateLineId)
        {
            MatrixId = matrixId;
            MatrixTemplateId = matrixTemplateId;
            EstimateLineId = estimateLineId;
        }

        public static implicit operator CodeMatrixTemplateCostEstimateLineAllocationSurrogate(CodeMatrixTemplateCostEstimateLineAllocation value)
        {
            return value != null ? new CodeMatrixTemplateCostEstimateLineAllocationSurrogate(value.MatrixId, value.MatrixTemplateId, value.EstimateLineId) : null;
        }

        public static implicit operator CodeMatrixTemplateCostEstimateLineAllocation(CodeMatrixTemplateCostEstimateLineAllocationSurrogate value)
        {
            return value != null ? new CodeMatrixTemplateCostEstimateLineAllocation(value.MatrixId, value.MatrixTemplateId, value.EstimateLineId) : null;
        }
    }
}
