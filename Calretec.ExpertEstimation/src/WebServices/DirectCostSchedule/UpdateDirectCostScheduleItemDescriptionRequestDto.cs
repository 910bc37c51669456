/*
 * Request to set one item's description, identified by Id; protobuf tags 1 and 2 fix the field
 * order on the wire.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemDescriptionRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid   Id          { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public string Description { get; set; }
}
