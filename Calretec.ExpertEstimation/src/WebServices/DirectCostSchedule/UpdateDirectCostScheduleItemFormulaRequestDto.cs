/*
 * Request to set an item's formula text by Id. It sends an ApplyProrata flag alongside the formula
 * under protobuf tag 3.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemFormulaRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid    Id           { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public string  Formula      { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public bool    ApplyProrata { get; set; }
}
