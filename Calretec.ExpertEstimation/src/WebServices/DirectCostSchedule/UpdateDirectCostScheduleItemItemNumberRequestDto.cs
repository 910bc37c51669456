/*
 * Request to change an item's number; the number is sent as a string, so it does not have to be
 * numeric.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemItemNumberRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid   Id         { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public string ItemNumber { get; set; }
}
