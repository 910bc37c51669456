/*
 * Request to set the unit text of one item, identified by Id, sent under protobuf tags 1 and 2.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemUnitsRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid   Id      { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public string  Unit    { get; set; }
}
