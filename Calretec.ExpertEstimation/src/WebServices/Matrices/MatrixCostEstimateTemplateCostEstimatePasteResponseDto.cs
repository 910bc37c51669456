/*
 * Result of pasting cost estimate lines into one matrix cost estimate template: the template id,
 * the resulting cost estimate, the code sets paste context and the ids of the pasted lines.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateCostEstimatePasteResponseDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CostEstimateTemplateId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public CostEstimateDto CostEstimate { get; set; }

        /// <summary>
        /// Tag 4 is declared before tag 3; only the tag numbers fix the protobuf layout.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public List<Guid> PastedCostEstimateLineIds { get; set; } = new List<Guid>();
    }
}
