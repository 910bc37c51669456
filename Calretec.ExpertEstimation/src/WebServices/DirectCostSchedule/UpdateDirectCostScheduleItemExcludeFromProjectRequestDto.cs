/*
 * Request to mark an item, chosen by Id, as excluded from or included in the project.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemExcludeFromProjectRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid Id                 { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public bool ExcludedFromProject { get; set; }
}
