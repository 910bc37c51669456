/*
 * Carries a Code entity through protobuf-net serialization: the tagged properties hold its scalar
 * fields plus its allocations as Guid lists, Guid-keyed dictionaries and nested allocation
 * surrogates. The two implicit operators are the only link to the entity. Converting to the
 * surrogate copies every collection and turns each allocation into its own surrogate, and
 * converting back passes those values to the Code constructor. Null maps to null both ways. The
 * parameterless constructor gives every collection an empty instance, while the full constructor
 * keeps whatever instances it is handed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeSurrogate : Calretec.ExpertEstimation.Interfaces.CodeSets.ICodeBase
    {
        /// <summary>
        /// The ProtoMember numbers, not the declaration order, are the field tags on the wire, so
        /// stored data only reads back correctly while each property keeps its number and type.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public decimal Quantity { get; }

        [ProtoMember(5)]
        public string Unit { get; }

        [ProtoMember(6)]
        public Guid ParentId { get; }

        /// <summary>
        /// Filled from a ToList copy of the entity's ResourceIds, so later changes to the entity's
        /// set do not reach an existing surrogate.
        /// </summary>
        [ProtoMember(7)]
        public List<Guid> ResourceIds { get; }

        [ProtoMember(8)]
        public List<CodeDirectScheduleItemAllocationSurrogate> DirectScheduleItemAllocations { get; }

        /// <summary>
        /// Copied entry by entry from the entity's dictionary of the same name; keys and decimal
        /// values are kept unchanged.
        /// </summary>
        [ProtoMember(9)]
        public Dictionary<Guid, decimal> OverheadCostScheduleItems { get; }

        // surrogate ist dafür gedacht, dass der Binary Serializer den type und properties serilaieren kann. Hier wird aber nur Guid serilaiiert, was ja auch okay ist, da Objekt eh erstellt wird.
        // hier wird nur ein dictionary der Guids serialiert. umgewandelt wird später
        [ProtoMember(10)]
        public Dictionary<Guid, List<Guid>> GroupResourceCostEstimateLines { get; }

        [ProtoMember(11)]
        public List<CodeDirectScheduleCostEstimateLineAllocationSurrogate> DirectCostScheduleCostEstimateLines { get; }

        /// <summary>
        /// Same shape as tag 10: a Guid key mapped to a list of Guids, where a null list on the
        /// entity side is written as an empty list.
        /// </summary>
        [ProtoMember(12)]
        public Dictionary<Guid, List<Guid>> OverheadCostScheduleCostEstimateLines { get; }

        [ProtoMember(13)]
        public string LookupValue { get; }

        [ProtoMember(14)]
        public List<CodeMatrixTemplateAllocationSurrogate> MatrixTemplateAllocations { get;  }

        /// <summary>
        /// Filled from the entity's MatrixTemplateCostEstimateLines, whose name differs from this
        /// property's; both conversions must keep that pairing.
        /// </summary>
        [ProtoMember(15)]
        public List<CodeMatrixTemplateCostEstimateLineAllocationSurrogate> MatrixTemplateCostScheduleCostEstimateLines { get;  }

        /// <summary>
        /// Gives every collection an empty instance, so a surrogate built this way can be converted
        /// back without null collections.
        /// </summary>
        public CodeSurrogate()
        {
            ResourceIds = new List<Guid>();
            DirectScheduleItemAllocations = new List<CodeDirectScheduleItemAllocationSurrogate>();
            OverheadCostScheduleItems = new Dictionary<Guid, decimal>();
            GroupResourceCostEstimateLines = new Dictionary<Guid, List<Guid>>();
            DirectCostScheduleCostEstimateLines = new List<CodeDirectScheduleCostEstimateLineAllocationSurrogate>();
            OverheadCostScheduleCostEstimateLines = new Dictionary<Guid, List<Guid>>();
            MatrixTemplateAllocations = new List<CodeMatrixTemplateAllocationSurrogate>();
            MatrixTemplateCostScheduleCostEstimateLines = new List<CodeMatrixTemplateCostEstimateLineAllocationSurrogate>();
        }

        /// <summary>
        /// Stores each argument as given, with no copying and no null checks; the implicit operator
        /// from Code is what hands it fresh copies.
        /// </summary>
        public CodeSurrogate(Guid id, string name, string description, decimal quantity, string unit,
            string lookupValue, Guid parentId, List<Guid> resourceIds, List<CodeDirectScheduleItemAllocationSurrogate> directScheduleItemAllocations, Dictionary<Guid, decimal>overheadCostScheduleItems, Dictionary<Guid, List<Guid>>groupResourceCostEstimateLines, List<CodeDirectScheduleCostEstimateLineAllocationSurrogate> directCostScheduleCostEstimateLines, Dictionary<Guid, List<Guid>> overheadCostScheduleCostEstimateLines, List<CodeMatrixTemplateAllocationSurrogate> matrixTemplateAllocations, List<CodeMatrixTemplateCostEstimateLineAllocationSurrogate> matrixTemplateCostScheduleCostEstimateLines)
        {
            Id = id;
            Name = name;
            Description = description;
            Quantity = quantity;
            Unit = unit;
            LookupValue = lookupValue;
            ParentId = parentId;
            ResourceIds = resourceIds;
            DirectScheduleItemAllocations = directScheduleItemAllocations;
            OverheadCostScheduleItems = overheadCostScheduleItems;
            GroupResourceCostEstimateLines = groupResourceCostEstimateLines;
            DirectCostScheduleCostEstimateLines = directCostScheduleCostEstimateLines;
            OverheadCostScheduleCostEstimateLines = overheadCostScheduleCostEstimateLines;
            MatrixTemplateAllocations = matrixTemplateAllocations;
            MatrixTemplateCostScheduleCostEstimateLines = matrixTemplateCostScheduleCostEstimateLines;
        }

        public static implicit operator CodeSurrogate(Entities.CodeAggregate.Code value)
        {
            // Each allocation list goes through a cast to its concrete entity allocation type and
            // then through that type's conversion to its surrogate. Dictionaries with list values
            // get a new ToList copy per key, and a null value becomes an empty list, so the
            // surrogate never holds a null inner list.
            return value is not null
                ? new CodeSurrogate(value.Id,
                    value.Name,
                    value.Description,
                    value.Quantity,
                    value.Unit,
                    value.LookupValue,
                    value.ParentId,
                    value.ResourceIds.ToList(),
                    value.DirectScheduleItemAllocations.Select(i => (CodeDirectScheduleItemAllocationSurrogate)(CodeDirectScheduleItemAllocation)i)
                        .ToList(),
                    value.OverheadCostScheduleItems.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.GroupResourceCostEstimateLines.ToDictionaryWithCapacity(i => i.Key,
                        i => i.Value?.ToList() ?? new List<Guid>()),
                    value.DirectCostScheduleCostEstimateLines.Select(i =>
                            (CodeDirectScheduleCostEstimateLineAllocationSurrogate)(CodeDirectScheduleCostEstimateLineAllocation)i)
                        .ToList(),
                    value.OverheadCostScheduleCostEstimateLines.ToDictionaryWithCapacity(i => i.Key,
                        i => i.Value?.ToList() ?? new List<Guid>()),
                    value.MatrixTemplateAllocations.Select(i => (CodeMatrixTemplateAllocationSurrogate)(CodeMatrixTemplateAllocation)i).ToList(),
                    value.MatrixTemplateCostEstimateLines
                        .Select(i => (CodeMatrixTemplateCostEstimateLineAllocationSurrogate)(CodeMatrixTemplateCostEstimateLineAllocation)i).ToList()
                )
                : null;
        }

        public static implicit operator Entities.CodeAggregate.Code(CodeSurrogate value)
        {
            // LookupValue is passed before Unit here, the reverse of this class's constructor, so
            // the arguments follow the Code constructor's order. ResourceIds and
            // OverheadCostScheduleItems are handed over as the same instances. The allocation
            // lists go over as deferred Select sequences that convert each surrogate back into an
            // entity allocation. Only the two Guid-list dictionaries are rebuilt, again replacing
            // a null list with an empty one.
            return value is null
                ? null
                : new Entities.CodeAggregate.Code(
                    value.Id,
                    value.Name,
                    value.Description,
                    value.Quantity,
                    value.LookupValue,
                    value.Unit,
                    value.ParentId,
                    value.ResourceIds,
                    value.DirectScheduleItemAllocations.Select(i => (CodeDirectScheduleItemAllocation)i),
                    value.OverheadCostScheduleItems,
                    value.GroupResourceCostEstimateLines.ToDictionaryWithCapacity(i => i.Key, i => i.Value ?? new List<Guid>()),
                    value.DirectCostScheduleCostEstimateLines.Select(i => (CodeDirectScheduleCostEstimateLineAllocation)i),
                    value.OverheadCostScheduleCostEstimateLines.ToDictionaryWithCapacity(i => i.Key, i => i.Value ?? new List<Guid>()),
                    value.MatrixTemplateAllocations.Select(i => (CodeMatrixTemplateAllocation)i),
                    value.MatrixTemplateCostScheduleCostEstimateLines.Select(i => (CodeMatrixTemplateCostEstimateLineAllocation)i)
                );
        }
    }
}
