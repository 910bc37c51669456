/*
 * Describes one summation line of a project summary report: its own line number, the ranges of
 * other line numbers it refers to, and totals keyed by resource type, by unit and by carbon factor
 * identifier. The collections start empty, so a line built in code can be filled without null
 * checks.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ProjectSummarySummationLineReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; } = 0;

        [DataMember]
        [ProtoMember(2)]
        public List<Range<int>> ReferencedLineNumbers { get; set; } = new List<Range<int>>();

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        /// <summary>
        /// The values here are nullable decimals, so a resource type can be present with a null
        /// total, which is not the same as the key being absent.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();

        [DataMember]
        [ProtoMember(5)]
        public decimal? EstimatedTotal { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public Dictionary<string, decimal> UnitTotals { get; set; } = new Dictionary<string, decimal>();

        [DataMember]
        [ProtoMember(7)]
        public Dictionary<Guid, decimal> CarbonFactorTotals { get; set; } = new Dictionary<Guid, decimal>();
    }
}
