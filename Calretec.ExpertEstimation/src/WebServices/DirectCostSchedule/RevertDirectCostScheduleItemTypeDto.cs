/*
 * Holds an item's type and hidden flag as they were before a type change, so both can be restored
 * together.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class RevertDirectCostScheduleItemTypeDto
{
	[ProtoMember(1)]
	[DataMember]
	public CostScheduleItemType OriginalItemType    { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public bool                OriginalIsHiddenState { get; set; }
}
