/*
 * Summarises a matrix cost estimate template by its identity, owning matrix, name, quantity,
 * calculation mode and line summaries, without the full estimate.
 * MatrixCostEstimateTemplateWithCostEstimateDto extends it, and MatrixWithCostEstimateTemplatesDto
 * lists it.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixCostEstimateTemplateDto
    /// </summary>
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateDto
    {
        [ProtoMember(1)]
        [DataMember]
        public System.Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public System.Guid MatrixId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal Quantity { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the list created by the initializer on
        /// deserialization instead of appending to it. Tag 6 precedes tag 5 in source, which is
        /// harmless because protobuf matches fields by tag.
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        [DataMember]
        public List<CostEstimateLineSummaryDto> CostEstimateLineSummaries { get; set; } = new List<CostEstimateLineSummaryDto>();

        [ProtoMember(5)]
        [DataMember]
        public CostEstimateCalculationMode CostEstimateMode { get; set; }
    }
}
