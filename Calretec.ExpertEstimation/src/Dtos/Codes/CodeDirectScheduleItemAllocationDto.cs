/*
 * Describes one allocation of a code to a schedule item: its own Guid, the item's Guid, a decimal
 * percentage and a CodeAllocationType, each under a fixed protobuf-net tag.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class CodeDirectScheduleItemAllocationDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid ScheduleItemId { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal AllocatedPercentage { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public CodeAllocationType AllocationType { get; set; }

	}
}
