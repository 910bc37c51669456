/*
 * Request to set one item's hidden flag, identified by Id, sent under protobuf tags 1 and 2.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemIsHiddenRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid Id       { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public bool IsHidden { get; set; }
}
