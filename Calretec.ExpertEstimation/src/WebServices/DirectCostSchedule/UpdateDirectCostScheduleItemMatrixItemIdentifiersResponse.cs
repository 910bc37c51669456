/*
 * Response for matrix identifier updates. It re-declares the inherited failed-item map under tag
 * 1000, and because the override has no initializer, the map stays null until it is assigned or
 * deserialized.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemMatrixItemIdentifiersResponse : SaveWithIdsThatFailedResponseBase
{
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(1000)]
	[DataMember]
	public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
}
