/*
 * Holds a code and its allocations in flatter shapes than CodeDto: Guid lists stand directly as
 * dictionary values, and matrix allocations become lists of plain id records. The smaller classes
 * below mirror the allocation DTOs field for field. Members carry protobuf-net tags but no
 * DataMember marks, so protobuf-net is the serializer that carries their values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
    [ProtoContract]
    [DataContract]
    public class CodeReInsertModel :EntityDto
    {
        [ProtoMember(1)]

		public Guid ParentId { get; set; }

        [ProtoMember(2)]

		public string Name { get; set; }

        [ProtoMember(3)]

		public string Description { get; set; }

        [ProtoMember(4)]

		public decimal Quantity { get; set; }

        [ProtoMember(5)]

		public string Unit { get; set; }
        /// <summary>
        /// Tag 12 sits between tags 5 and 6 in source order; protobuf-net matches fields by tag,
        /// not position, so moving this line changes nothing on the wire.
        /// </summary>
        [ProtoMember(12)]

        public string LookUpValue { get; set; }

        [ProtoMember(6, OverwriteList = true)]
		public List<Guid> ResourceIds { get; set; } = new List<Guid>();

        [ProtoMember(7, OverwriteList = true)]
        public List<CodeDirectScheduleItemAllocationReInsertModel> DirectScheduleItemAllocations { get; set; } = new List<CodeDirectScheduleItemAllocationReInsertModel>();

        [ProtoMember(8)]

		public Dictionary<Guid, decimal> OverheadCostAllocations { get; set; } = new Dictionary<Guid, decimal>();

        /// <summary>
        /// Plain Guid lists as values, where CodeDto wraps each list in a LineAllocationsDto.
        /// </summary>
        [ProtoMember(9)]

		public Dictionary<Guid, List<Guid>> GroupResourceCostEstimateLineAllocations { get; set; } = new Dictionary<Guid, List<Guid>>();
		[ProtoMember(10,OverwriteList = true)]

		public List<CodeDirectScheduleCostEstimateLineAllocationReInsertModel> DirectScheduleCostEstimateLineAllocations { get; set; } = new List<CodeDirectScheduleCostEstimateLineAllocationReInsertModel>();
        [ProtoMember(11)]

		public Dictionary<Guid, List<Guid>> OverheadScheduleCostEstimateLineAllocations { get; set; } = new Dictionary<Guid, List<Guid>>();

        [ProtoMember(13, OverwriteList = true)]
        public List<MatrixCodeAllocationReInsertModel> MatrixTemplateAllocations { get; set; } = new List<MatrixCodeAllocationReInsertModel>();

        /// <summary>
        /// One flat entry per matrix, template and estimate line, the same triple
        /// MatrixTemplateCostEstimateLineAllocationForCodeDto holds.
        /// </summary>
        [ProtoMember(14, OverwriteList = true)]
        public List<CodeMatrixTemplateCostEstimateLineAllocationReInsertModel> MatrixTemplateCostEstimateLineAllocations { get; set; } = new List<CodeMatrixTemplateCostEstimateLineAllocationReInsertModel>();
    }

    /// <summary>
    /// Same fields and tag numbers as CodeDirectScheduleItemAllocationDto.
    /// </summary>
    [ProtoContract]
    [DataContract]
	public class CodeDirectScheduleItemAllocationReInsertModel 
	{
        [ProtoMember(1)]
		public Guid Id { get; set; }

        [ProtoMember(2)]
		public Guid ScheduleItemId { get; set; }

        [ProtoMember(3)]
		public decimal AllocatedPercentage { get; set; }

        [ProtoMember(4)]
		public CodeAllocationType AllocationType { get; set; }

	}

    [ProtoContract]
    [DataContract]
	public class CodeDirectScheduleCostEstimateLineAllocationReInsertModel
	{
        [ProtoMember(1)]

		public Guid ScheduleItemId { get; set; }

        [ProtoMember(2)]

		public Guid EstimateLineId { get; set; }

        [ProtoMember(3)]

		public CodeAllocationType AllocationType { get; set; }
	}

    [ProtoContract]
    [DataContract]
    public class MatrixCodeAllocationReInsertModel
    {
        [ProtoMember(1)]
        public Guid MatrixId { get; set; }
        /// <summary>
        /// No initializer, so this stays null unless assigned or present in the serialized data.
        /// </summary>
        [ProtoMember(2)]
        public List<Guid> MatrixTemplateIds { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class CodeMatrixTemplateCostEstimateLineAllocationReInsertModel
    {
        [ProtoMember(1)]
        public Guid MatrixId { get; set; }
        [ProtoMember(2)]
        public Guid MatrixTemplateId { get; set; }
        [ProtoMember(3)]
        public Guid EstimateLineId { get; set; }
    }
}
