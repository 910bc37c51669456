/*
 * Names the Guids to remove from one code in a code set. Tags 200 and 201 coexist with tag 1,
 * since protobuf-net matches fields by tag, not position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class RemoveOverheadCostScheduleAllocationsDto
	{

		[ProtoMember(200)]
		[DataMember]
		public Guid CodeSetId { get; set; }

		[ProtoMember(201)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(1)]
		[DataMember]
		public List<Guid> ItemsToRemove { get; set; } = new List<Guid>();
		
	}
}
