/*
 * Request to set one item's CostScheduleItemState. Protobuf sends enum values as numbers, so
 * reordering the enum changes what stored requests mean.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemItemStatesRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid               Id        { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public CostScheduleItemState ItemState { get; set; }
}
