/*
 * Carries a code in full: its place in a code set and under a parent, descriptive fields, the
 * allocations made to it, and amounts such as income, resource usage and escalation per resource
 * type. Most allocation members reuse the per-code DTO types of this namespace, so one object
 * holds what those carry separately. Collections and nested objects start as empty instances. Tags
 * 1 to 23 fix the protobuf-net wire layout, so renumbering a member breaks data written with the
 * old numbers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class CodeDto : EntityDto, ICodeBase
	{

		[ProtoMember(1)]
		[DataMember]
		public Guid CodeSetId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid ParentId { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public string Description { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public decimal Quantity { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public string Unit { get; set; }

		/// <summary>
		/// Same resource Guid list that ResourceCodeAllocationDto carries for a code on its own.
		/// </summary>
		[ProtoMember(7, OverwriteList = true)]
		[DataMember]
		public List<Guid> AllocatedResourceIds { get; set; } = new List<Guid>();

		[ProtoMember(8)]
		[DataMember]
		public CodeDirectScheduleItemAllocationsDto DirectScheduleItemAllocations { get; set; } = new CodeDirectScheduleItemAllocationsDto();
		/// <summary>
		/// Decimal per Guid, the same shape as
		/// OverheadCostScheduleItemAllocationsForCodeDto.AllocatedScheduleItems.
		/// </summary>
		[ProtoMember(9, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid,decimal> AllocatedOverheadCostScheduleItems { get; set; } = new Dictionary<Guid, decimal>();

		/// <summary>
		/// Each Guid maps to a LineAllocationsDto that wraps the Guid list of lines, rather than to
		/// a bare list.
		/// </summary>
		[ProtoMember(10, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, NestedCollectionDtos.LineAllocationsDto> GroupResourceCostEstimateLineAllocations
		{
			get;
			set;
		} = new Dictionary<Guid, NestedCollectionDtos.LineAllocationsDto>();

		[ProtoMember(11)]
		[DataMember]
		public DirectScheduleCostEstimateLineAllocationsForCodeDto DirectScheduleCostEstimateLineAllocations { get; set; } = new DirectScheduleCostEstimateLineAllocationsForCodeDto();

		[ProtoMember(12, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, NestedCollectionDtos.LineAllocationsDto> OverheadScheduleCostEstimateLineAllocations
		{
			get;
			set;
		} = new Dictionary<Guid, NestedCollectionDtos.LineAllocationsDto>();

		[ProtoMember(13, OverwriteList = true)]
		[DataMember]
		public Dictionary<ResourceType, decimal> ResourceTypeAmountAllocated { get; set; } = new Dictionary<ResourceType, decimal>();

		[ProtoMember(14, OverwriteList = true)]
		[DataMember]
		public Dictionary<ResourceType, decimal> EscalationTotalPerResourceType { get; set; } = new Dictionary<ResourceType, decimal>();
		
		[ProtoMember(15)]
		[DataMember]
		public decimal Income { get; set; }

		[ProtoMember(16)]
		[DataMember]
		public ResourceUsageDto ResourceUsage { get; set; } = new ResourceUsageDto();

		[ProtoMember(17)]
		[DataMember]
		public CodeType CodeType { get; set; }

		[ProtoMember(18, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, ResourceUsageDto> ResourceUsagePerScheduleItem { get; set; } = new Dictionary<Guid, ResourceUsageDto>();

		/// <summary>
		/// Decimal per Guid, held apart from the single Income total.
		/// </summary>
		[ProtoMember(19, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, decimal> IncomePerScheduleItem { get; set; } = new Dictionary<Guid, decimal>();

		[ProtoMember(20)]
		[DataMember]
		public string LookupValue { get; set; }

		[ProtoMember(21, OverwriteList = true)]
		[DataMember]
		public MatrixCodeAllocationsDto MatrixTemplateAllocations { get; set; } = new MatrixCodeAllocationsDto();
		/// <summary>
		/// Entries may be MatrixTemplateCostEstimateLineAllocationForCodeDto instances; the
		/// ProtoInclude on the base entry type lets protobuf-net keep that subtype.
		/// </summary>
		[ProtoMember(22)]
		[DataMember]
		public CostEstimateLineAllocationsForCodeDto MatrixTemplateCostEstimateLineAllocations { get; set; } = new CostEstimateLineAllocationsForCodeDto();
		[ProtoMember(23, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }= new Dictionary<Guid, decimal>();
	}

	
}
