/*
 * Lists, for one code, its direct schedule cost estimate line allocations, each naming a schedule
 * item, an estimate line and a CodeAllocationType.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class DirectScheduleCostEstimateLineAllocationsForCodeDto
	{

		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		/// <summary>
		/// CodeDto embeds this type, and CodeReInsertModel flattens its entries into
		/// CodeDirectScheduleCostEstimateLineAllocationReInsertModel with the same three fields.
		/// </summary>
		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<DirectScheduleCostEstimateLineAllocationForCodeDto> AllocatedScheduleCostEstimateLines { get; set; } = new List<DirectScheduleCostEstimateLineAllocationForCodeDto>();
	}

	[ProtoContract]
	[DataContract]
	public class DirectScheduleCostEstimateLineAllocationForCodeDto
	{

		[ProtoMember(1)]
		[DataMember]
		public Guid ScheduleItemId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid EstimateLineId { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public CodeAllocationType AllocationType { get; set; } 
	}
}
