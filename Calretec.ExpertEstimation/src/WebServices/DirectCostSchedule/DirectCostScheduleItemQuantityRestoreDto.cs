/*
 * Restore request for a quantity change. It carries the item id together with its quantity prorata
 * snapshot, and the id is passed in by the caller rather than read from the snapshot.
 */
using System;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemQuantityRestoreDto
{
	protected DirectCostScheduleItemQuantityRestoreDto()
	{
	}
		
	public DirectCostScheduleItemQuantityRestoreDto(Guid id, DirectCostScheduleItemPreviousStateForQuantityProrataDto previousQuantityState)
	{
		Id                    = id;
		PreviousQuantityState = previousQuantityState;
	}
		
	[ProtoMember(1)]
	[DataMember]
	public Guid Id { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public DirectCostScheduleItemPreviousStateForQuantityProrataDto PreviousQuantityState { get; set; }
}
