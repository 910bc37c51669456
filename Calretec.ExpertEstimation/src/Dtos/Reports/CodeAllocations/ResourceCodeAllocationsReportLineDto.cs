/*
 * One resource row in a resource code allocations report. It holds id, name, description, type
 * category, base and calculated rates, unit, use and value in the project, a code allocation
 * string and the resource type, with no formatting or nested lines.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class ResourceCodeAllocationsReportLineDto
    {
        [DataMember, ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember, ProtoMember(2)]
        public string Name { get; set; }

        [DataMember, ProtoMember(3)]
        public string Description { get; set; }

        [DataMember, ProtoMember(4)]
        public string TypeCategory { get; set; }

        /// <summary>
        /// Rates and project figures are nullable, so a row may carry no value rather than zero.
        /// </summary>
        [DataMember, ProtoMember(5)]
        public decimal? BaseRate { get; set; }

        [DataMember, ProtoMember(6)]
        public decimal? CalculatedRate { get; set; }

        [DataMember, ProtoMember(7)]
        public string Unit { get; set; }

        [DataMember, ProtoMember(8)]
        public decimal? UseInProject { get; set; }

        [DataMember, ProtoMember(9)]
        public decimal? ValueInProject { get; set; }

        [DataMember, ProtoMember(10)]
        public string CodeAllocation { get; set; }

        [DataMember, ProtoMember(11)]
        public ResourceType ResourceType { get; set; }
    }
}
