/*
 * Holds one matrix item used in a cost estimates report, named by its matrix and item name, with
 * its own estimate lines, its calculation mode and what its estimate represents.
 * CostEstimatesReportDto lists these in UsedMatrixItems.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class MatrixItemReportDto
    {
        [DataMember()]
        [ProtoMember(1)]
        public string MatrixName { get; set; }
        [DataMember()]
        [ProtoMember(2)]
        public string MatrixItemName { get; set; }

        [DataMember()]
        [ProtoMember(3)]
        public List<CostEstimateLineReportDto> CostEstimateLines { get; set; } = new List<CostEstimateLineReportDto>();

        [DataMember()]
        [ProtoMember(4)]
        public CostEstimateCalculationMode CostEstimateMode { get; set; }

        [DataMember()]
        [ProtoMember(5)]
        public EstimateRepresents CostEstimateRepresents { get; set; }
    }
}
