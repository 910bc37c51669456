using System;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

/// <summary>
/// Has the same shape and tag numbers as the provisional sum response, but the prior states hold
/// nomination settings.
/// </summary>
[ProtoContract]
[DataContract]
public class DirectCostScheduleUpdateNominationsResponse :
	SaveWithIdsThatFailedResponseWithPreviousStates<DirectCostScheduleItemNominationChangingPreviousStateDto>
{
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(1000)]
	[DataMember]
	public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(100)]
	[DataMember]
	public override List<DirectCostScheduleItemNominationChangingPreviousStateDto> PreviousStates { get; set; } = new List<DirectCostScheduleItemNominationChangingPreviousStateDto>();
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(101)]
	[DataMember]
	public override Dictionary<Guid, string[]> UpdatedItemsWithWarnings { get; set; } = new Dictionary<Guid, string[]>();
}
