/*
 * Describes a resource inside the code-set item summary report. It has its name, optional unit,
 * the calculation mode of its estimate, its totals per resource type, and the estimate lines that
 * make it up.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ResourceForCodeSetItemSummaryReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string ResourceName { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();
        [DataMember]
        [ProtoMember(3)]
        public CostEstimateCalculationMode EstimateMode { get; set; }
        /// <summary>
        /// These lines can each hold a nested resource again, so the structure is recursive.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public List<EstimateLineForCodeSetItemSummaryReportDto> EstimateLines { get; set; } = new List<EstimateLineForCodeSetItemSummaryReportDto>();
        [DataMember]
        [ProtoMember(5)]
        public string? Unit { get; set; }
    }
}
