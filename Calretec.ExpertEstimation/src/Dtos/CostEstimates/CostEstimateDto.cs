/*
 * Carries a cost estimate for a parent item: its lines, the parent's code, quantity and duration,
 * the calculation mode and the managed defines. The base type is serialized polymorphically, so
 * the subtype's tag travels with the data.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    /// <summary>
    /// Include tags 1 and 2 share a number space with this type's own members, which is why those
    /// members start at 1001.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(1, typeof(CostScheduleCostEstimateDto))]
    [ProtoInclude(2, typeof(GroupResourceCostEstimateDto))]
    public class CostEstimateDto
    {
        /// <summary>
        /// Parameterless constructor for deserializers, which then fill the properties; Lines
        /// starts as the empty list from its initializer.
        /// </summary>
        public CostEstimateDto() { }

        public CostEstimateDto(
            Guid id,
            Guid parentId,
            IEnumerable<CostEstimateLineDto> lines,
            string parentCode,
            decimal? parentQuantity,
            decimal? parentDuration,
            CostEstimateCalculationMode mode,
            ManagedDefineListDto managedDefines)
        {
            Id = id;
            ParentId = parentId;
            // Copies the sequence into a new list, so later changes to the caller's collection
            // don't reach this estimate; a null lines argument throws. The line objects themselves
            // are shared, not copied.
            Lines = new List<CostEstimateLineDto>(lines);
            ParentCode = parentCode;
            ParentQuantity = parentQuantity;
            ParentDuration = parentDuration;
            Mode = mode;
            ManagedDefines = managedDefines;
        }

        [ProtoMember(1001)]
        public Guid ParentId { get; set; }

        [ProtoMember(1002)]
        public List<CostEstimateLineDto> Lines { get; set; } = new List<CostEstimateLineDto>();

        [ProtoMember(1003)]
        public string ParentCode { get; set; }

        [ProtoMember(1004)]
        public decimal? ParentQuantity { get; set; }

        [ProtoMember(1005)]
        public decimal? ParentDuration { get; set; }

        [ProtoMember(1006)]
        public CostEstimateCalculationMode Mode { get; set; }

        [ProtoMember(1007)]
        public ManagedDefineListDto ManagedDefines { get; set; }

        [ProtoMember(1008)]
        public Guid Id { get; set; }
    }
}
