/*
 * Response for represents updates. It re-declares the inherited failed-item map under tag 1000,
 * and with no initializer on the override, the map reads null until it is set.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemRepresentsResponse : SaveWithIdsThatFailedResponseBase
{
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(1000)]
	[DataMember]
	public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
}
