/*
 * Links one estimate line to one template of one matrix by three Guids. The properties are set
 * only by the constructor. The parameterless constructor leaves all three Guids as Guid.Empty.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeAggregate
{
    [ProtoContract(Surrogate = typeof(CodeMatrixTemplateCostEstimateLineAllocationSurrogate))]
    public class CodeMatrixTemplateCostEstimateLineAllocation : ICodeMatrixTemplateCostEstimateLineAllocation
    {
        public CodeMatrixTemplateCostEstimateLineAllocation()
        {
        }

        /// <summary>
        /// Newtonsoft.Json binds properties to these parameters by name.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public CodeMatrixTemplateCostEstimateLineAllocation(Guid matrixId, Guid matrixTemplateId, Guid estimateLineId)
        {
            MatrixId = matrixId;
            MatrixTemplateId = matrixTemplateId;
            EstimateLineId = estimateLineId;
        }

        public Guid MatrixId { get; private set; }

        public Guid MatrixTemplateId { get; private set; }

        public Guid EstimateLineId { get; private set; }
    }
}
