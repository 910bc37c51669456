/*
 * Request to allocate or unallocate a direct item to a specific item, naming both by id; the
 * Allocated flag gives the new state.
 */
using System;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateSpecificDirectCostScheduleItemAllocatedToRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid SpecificCostScheduleItemId { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public Guid DirectCostScheduleItemId   { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public bool Allocated                  { get; set; }
}
