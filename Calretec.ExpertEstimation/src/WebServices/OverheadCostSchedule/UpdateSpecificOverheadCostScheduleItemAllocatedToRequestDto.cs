/*
 * Sets whether specific overhead item SpecificCostScheduleItemId is allocated to direct cost item
 * DirectCostScheduleItemId; the two Ids together name the link.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
	[DataContract]
	[ProtoBuf.ProtoContract]
	public class UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto
	{
		[DataMember]
		[ProtoBuf.ProtoMember(1)]
		public Guid SpecificCostScheduleItemId { get; set; }

		[DataMember]
		[ProtoBuf.ProtoMember(2)]
		public Guid DirectCostScheduleItemId { get; set; }

		[DataMember]
		[ProtoBuf.ProtoMember(3)]
		public bool Allocated { get; set; }
	}
}
