/*
 * Maps Guids to AllocatedCostScheduleLinesDto values for one code; OverwriteList makes
 * protobuf-net replace an existing dictionary on merge instead of adding to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class ScheduleCostEstimateLineAllocationsForCodeDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, AllocatedCostScheduleLinesDto> AllocatedScheduleCostEstimateLines { get; set; } = new Dictionary<Guid, AllocatedCostScheduleLinesDto>();
	}
}
