/*
 * A named set of decimal amounts keyed by CodeAllocationType, grouping one line's allocations by
 * type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class CostScheduleAllocationsByTypeDto
    {
        public CostScheduleAllocationsByTypeDto() { }

        public CostScheduleAllocationsByTypeDto(string name)
        {
            Name = name;
        }

        [DataMember, ProtoMember(1)]
        public string Name { get; set; }

        /// <summary>
        /// OverwriteList replaces this dictionary on deserialization instead of merging into the
        /// empty one made at construction.
        /// </summary>
        [DataMember, ProtoMember(2, OverwriteList = true)]
        public Dictionary<CodeAllocationType, decimal> Allocations { get; set; } = new Dictionary<CodeAllocationType, decimal>();
    }
}
